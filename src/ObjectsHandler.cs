/*
 * Component with a CreateObject method taking an object name, position and rotation.
 */
using UnityEngine;

public class ObjectsHandler : MonoBehaviour 
{
	
	//************
	public void CreateObject(string strName, Vector3 vPos, Vector3 vRot)
    {
        if (strName == "Pin")
        {
        }
    }
}
