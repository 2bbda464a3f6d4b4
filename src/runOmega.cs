/*
 * Runs the object toward dpoint while the static isRun flag is set, then stops it within 2 units
 * and plays Idled. isRun is shared by every instance and can be set from outside; each instance's
 * Start clears it.
 */
using UnityEngine;

public class runOmega : MonoBehaviour {
	float speed=5;
					public GameObject dpoint;
					public GameObject[] Children;							
					float distance;
					public static bool isRun;
					// Use this for initialization
					void Start () {
						
							isRun=false;
													
						
					}			
					
					
					
					// Update is called once per frame
				void Update () {
					if(isRun){
												transform.GetComponent<Animation>().Play("Run");
												                // rotation start
												var rotation = Quaternion.LookRotation(dpoint.transform.position - transform.position);
												transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 3f * Time.deltaTime);
												// rotation end
																					
												transform.position+= transform.forward * speed * Time.deltaTime;
                                                // Distance is measured after this frame's step, so
                                                // the stop test uses the new position; the run
                                                // follows forward, not a straight line to dpoint.
                                                distance=(transform.position-dpoint.transform.position).magnitude;
                                                 if(distance<2)
                                               {isRun=false;
											   transform.GetComponent<Animation>().Play("Idled");
																					
																					
					  												}
																}
						}
				 }
