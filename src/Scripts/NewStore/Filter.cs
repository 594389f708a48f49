/*
 * MonoBehaviour that reads a word list from a text asset in Start, one trimmed entry per line. It
 * reports whether a string contains any non-empty entry and logs the first match it finds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Filter : MonoBehaviour {
	public TextAsset txt;
	List<string> filters;

	// Use this for initialization
	void Start () {
		string txtstr = txt.text;
		string[] strs = txtstr.Split ('\n');
		for (int i = 0; i < strs.Length; i++) {
			strs [i] = strs [i].Trim ();
		}
		filters = new List<string> (strs);
	}

	/// <summary>
	/// filters is filled in Start, so calling this earlier throws. Blank entries are skipped,
	/// because every string contains the empty string.
	/// </summary>
	public bool filter(string str){
		Log.Fenritia (filters.Any (str.Contains)," ");
		foreach (var f in filters) {
			if(string.IsNullOrEmpty(f))
				continue;
			if (str.Contains (f)) {
				Debug.Log (f);
				return true;
			}
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
