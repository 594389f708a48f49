/*
 * On Start, maps the static Chapter number to one of three background variants. It then loads the
 * matching Texture2D from the FrontScence resources folder and assigns it to every UITexture in
 * Textures1.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrontScenceCr : MonoBehaviour {



	public List <UITexture> Textures1;
	Dictionary<int,int> frontScence;
	/// <summary>
	/// Static and read only in Start, so it must be set before this component starts.
	/// </summary>
	public static int Chapter;
	void Start () {
		LoadOb ();
	}

	// Load Texture
	void LoadOb()
	{
		frontScence = new Dictionary<int, int> ();
		frontScence.Add (1, 1);
		frontScence.Add (2, 1);
		frontScence.Add (3, 1);
		frontScence.Add (4, 1);
		frontScence.Add (5, 3);
		frontScence.Add (6, 1);
		frontScence.Add (7, 1);
		frontScence.Add (8, 1);
		frontScence.Add (9, 2);
		frontScence.Add (10, 1);
		frontScence.Add (11, 3);
		frontScence.Add (12, 3);
		frontScence.Add (13, 2);
		frontScence.Add (14, 3);
		frontScence.Add (15, 2);
		frontScence.Add (16, 3);
		frontScence.Add (17, 1);
		frontScence.Add (18, 1);
		frontScence.Add (19, 1);
		frontScence.Add (20, 1);
		frontScence.Add (21, 1);
		frontScence.Add (22, 1);
		string str = string.Empty;
		// Chapters outside 1 to 22 leave str empty. Example: Chapter 5 maps to 3, which loads
		// "FrontScence/Type3".
		if (frontScence.ContainsKey (Chapter)) {
			switch (frontScence[Chapter]) {
			case 1:
				str = "Type1";
				break;
			case 2:
				str = "Type2";
				break;
			case 3:
				str = "Type3";
				break;
			default:
				str = string.Empty;
				break;
			}
		}
		Texture2D t = Resources.Load("FrontScence/"+str) as Texture2D;
		foreach(UITexture a in Textures1)
		{
			// When the load finds nothing or the asset is not a Texture2D, every texture is
			// cleared instead.
			if (t != null)
			{
				a.mainTexture = t;
			}
			else
			{
				a.mainTexture = null;
			}
		}
	
	}
}
