/*
 * Inspector settings, also active in edit mode: pin prefabs, a section, four toggles, a preview,
 * file name and level.
 */
using UnityEngine;

[ExecuteInEditMode]
public class XmlSaveData : MonoBehaviour 
{
	public GameObject _Pin;
	public GameObject _RedPin;
	public int _Section;
	
	public bool _Write;
	public bool _Remove;
	public bool _Load;
	public bool _RemovePreview;
	
	public GameObject _LevelPreview;
	
	public string _FileName = "xmlsave.xml";
	public eLevelNumbers _LevelNumber = eLevelNumbers.Level_1;
}
