/*
 * Paces the object back and forth between target1 and target2 at 2 units per second, facing each
 * one instantly with LookAt. t2 false means heading to target1; reaching it sets t2 and clears t1,
 * and the reverse on target2.
 */
using UnityEngine;

public class stagmove : MonoBehaviour {

    public GameObject target1;
    public GameObject target2;
    public bool t1;
    public bool t2;
              
    void Start () {
       t1=false;
       t2=false;
   }
    void Update()
    {
        if (t2==false){
            transform.LookAt(target1.transform.position);
            transform.position = Vector3.MoveTowards(transform.position, target1.transform.position, 2 * Time.deltaTime);

           // MoveTowards lands exactly on the target once it is within one step, so this
           // zero-length test is met on arrival.
           if((transform.position-target1.transform.position).magnitude==0)
            {t1=false;t2=true;}
        }

        else if (t1==false){
            transform.LookAt(target2.transform.position);
            transform.position = Vector3.MoveTowards(transform.position, target2.transform.position, 2 * Time.deltaTime);

            if((transform.position-target2.transform.position).magnitude==0)
            {t1=true;t2=false;}
        }
    }
}
