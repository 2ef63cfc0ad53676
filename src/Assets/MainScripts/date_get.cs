/*
 * Static holders for asset bundles used by several scenes. They stay null until start's
 * bundle_setup fills them, and keep their values across scene loads.
 */
using UnityEngine;

//各シーンで共通に使うアセットバンドル（startが読み込む）
public static class date_get
{
	public static AssetBundle[] assetBundleCharaS;
	public static AssetBundle assetBundleMenuMain;
	public static AssetBundle assetBundleDegrr;
	public static AssetBundle assetBundleMenuButton;
	public static AssetBundle assetBundleMenuBacks;
	public static AssetBundle assetBundleMenuChara;
	public static AssetBundle assetBundleSp_Rchara;
	public static AssetBundle assetBundleSp_items;
}
