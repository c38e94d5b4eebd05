/*
 * Reads a binary file under Layout/ in a fixed order: width, height, a short count of rect
 * records, then a short count of image-name records, each keyed by an int id.
 */
using UnityEngine;
using System.Collections.Generic;

public class LayoutData
{
    public Dictionary<int,Rect> rectsDict;
	public Dictionary<int,string> imageNameDict;
	
	public int width;
	public int height;
	public int rectNumber;
	public int imageNumber;
	
	public LayoutData(string file)
	{
		 ReadFile rf = new ReadFile("Layout/"+file);
		
		width = rf.GetInt();
		height = rf.GetInt();
		
		rectNumber = rf.GetShort();
		rectsDict = new Dictionary<int,Rect>();
		for(int i=0;i<rectNumber;++i)
		{
			int propid = rf.GetInt();
			int x = rf.GetInt();
			int y = rf.GetInt();
			int sx = rf.GetInt();
			int sy = rf.GetInt();
			// A repeated id overwrites the earlier entry, so the dictionary can hold fewer items
			// than rectNumber.
			rectsDict[propid] = new Rect(x,y,sx,sy);
		}
		
		imageNumber = rf.GetShort();
		imageNameDict = new Dictionary<int,string>();		
		for(int i=0;i<imageNumber;++i)
		{
			int set_id = rf.GetInt();
			string image_name = rf.GetString();
			imageNameDict[set_id] = image_name;
		}
		
		rf.Close();
		rf = null;
	}
}
