/*
 * Builds a trick-shot level from bundled XML. It loads the xmlsave text resource and finds the
 * root child whose LevelNumber attribute matches. It then passes the Name and the x, y, z position
 * of each of that child's Element children to the handler's CreateObject, in document order.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;


public class XMLReadData : MonoBehaviour 
{
	public TextAsset textXML;
	
	public  void ReadXmlData(TrickShotHandler handler, int levelNumber) 
	{

		TextAsset txtAsset = (TextAsset)Resources.Load("xmlsave", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(txtAsset.text);
				
		XmlNode root = xmlDoc.DocumentElement;
		XmlNodeList nodelist = root.ChildNodes;
	
		XmlNode leveldata = null;
		for(int i=0;i<nodelist.Count;i++)
		{
			XmlNode node = nodelist[i];
			
			// Every root child needs a LevelNumber attribute. The text is compared with the
			// number's decimal form, so 7 becomes "7". The loop doesn't stop on a match, so the
			// last match wins.
			if(node.Attributes["LevelNumber"].Value == string.Empty + levelNumber)
			{
				leveldata = node;
			}
		}
				
		if(leveldata != null)
		{
			XmlNode objectData = leveldata;
			
			// The first child is handled before the sibling walk, since the loop only looks at
			// NextSibling. The level node needs at least one child.
			if(objectData.FirstChild.Name == "Element")
			{
				XmlAttributeCollection attributes = GetAttributes(objectData.FirstChild);
				string name      = attributes.GetNamedItem("Name").Value;
				// The bundled data always uses a dot as decimal separator, whatever the device's locale.
				Vector3 pos = new Vector3(float.Parse(attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture), 
				                            float.Parse(attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture), 
				                            float.Parse(attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture)) ;		
					
				objectData = objectData.FirstChild;
					
				handler.CreateObject(name,pos);
			}
			else
				objectData = objectData.FirstChild;

			while(objectData.NextSibling!=null)
			{
				if(objectData.NextSibling.Name == "Element")
				{
					XmlAttributeCollection attributes = GetAttributes(objectData.NextSibling);
					string name      = attributes.GetNamedItem("Name").Value;
					Vector3 pos = new Vector3(float.Parse(attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture), 
																  float.Parse(attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture), 
																  float.Parse(attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture)) ;		
					
					objectData = objectData.NextSibling;
					
					handler.CreateObject(name,pos);
				}
				else
				{
					// Children with other names are stepped over.
					objectData = objectData.NextSibling;
				}
			}
		}
	}
		
	XmlAttributeCollection GetAttributes (XmlNode node)
	{
		return node.Attributes;
	}	
}
