/*
 * Keeps a name-to-Camera table; setting an existing name replaces its camera, and looking up an
 * unknown name returns null.
 */
using UnityEngine;
using System.Collections;

public class CameraHandler : MonoBehaviour 
{
    public Hashtable _CameraHash = new Hashtable();

    public void SetCamera(string cameraName , Camera camera)
    {
        if(!_CameraHash.ContainsKey(cameraName))
        {
            _CameraHash.Add(cameraName,camera);
        }
        else
        {
            _CameraHash.Remove(cameraName);
            _CameraHash.Add(cameraName,camera);
        }
    }

    public Camera GetCamera(string cameraName)
    {
        Camera tCamera =null;
        if(_CameraHash.ContainsKey(cameraName))
        {
            // The cast assumes the stored value is a Camera, since the public table can also be
            // filled directly.
            tCamera =(Camera) _CameraHash[cameraName];
        }
        return tCamera;
    }
	
}
