/*
 * Serializable data record with an image address, package, priority and refresh time.
 */
using UnityEngine;

[System.Serializable]
public class CpBanData {

	public string BanImageAdress;
	public string BanGamePackage;
	public int BanPriority;
	public float BanRefrestTime;

}
