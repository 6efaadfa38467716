/*
 * Serializable data record with a refresh time, priority, image address and package.
 */
using UnityEngine;

[System.Serializable]
public class CpIconData {

	public float iconRefrestTime;
	public int iconPriority;
	public string iconImageAdress;
	public string iconGamePackage;
}
