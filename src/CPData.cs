/*
 * Serializable data record with a priority, image address, package, description and wait value.
 */
using UnityEngine;

[System.Serializable]
public class CPData {

	public int CpPriority;
	public string CpimageAdress;
	public string CpGamePackage;
	public string CpDescription;
	public int CloseBtnWait;
}
