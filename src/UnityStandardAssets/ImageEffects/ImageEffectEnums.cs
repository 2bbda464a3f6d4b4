/*
 * Declares five option enums; in each, the first member has value zero, so it is what an unset
 * field of that type holds.
 */
namespace UnityStandardAssets.ImageEffects {
	public enum AAMode
	{
		FXAA2,
		FXAA3Console,
		FXAA1PresetA,
		FXAA1PresetB,
		NFAA,
		SSAA,
		DLAA
	};

	public enum BloomScreenBlendMode
	{
		Screen,
		Add
	};

	public enum HDRBloomMode
	{
		Auto,
		On,
		Off
	};

	public enum LensflareStyle34
	{
		Ghosting,
		Anamorphic,
		Combined
	};

	public enum TweakMode34
	{
		Basic,
		Complex
	};
}
