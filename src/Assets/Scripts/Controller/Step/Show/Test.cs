/*
 * Copies card images from a fixed folder to a fixed output folder and is run from the component's
 * "Go" context menu. GetFiles fills a list of card ids. SetFiles then lists every file in the
 * source folder and, for each file and each id, asks CopyJpg whether that file is one of the id's
 * five images. CopyFiles is a separate recursive directory copy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Mono.Xml;
using Line;

public class Test : MonoBehaviour {
	
	 
	List<int> _fileList;
	void GetFiles(){
		// Each id is later combined with the suffixes 1 to 5 to form file names.
		_fileList = new List<int>(){10508,10517,10518,10503,10511,10504,10507,10324,10515,10505,10501,10321,10512,10502,10320,10319,10510,10322,20503,20505,20506,20507,20508,20509,20512,20514,20515,20516,20517,20518,20319,20320,20321,20322,20323,20324,30501,30502,30503,30504,30505,30506,30507,30508,30509,30510,30513,30514,30515,30517,30518,30319,30321,30322,30324,40511,40323,40324,40125,40126,40127,40128,40129,40130,40131,40132,40133};
		Debug.Log(_fileList.Count);
	}
	
	void SetFiles(){
		string[] files = System.IO.Directory.GetFiles(@"G:\Baobao\Assets\_Resource\OtherResource\Card\");
		foreach(string path in files){
			// Every file is checked against every id, so the work grows as files times ids.
			foreach(var i in _fileList){
				CopyJpg(path,@"C:\Users\TelriRex\Desktop\Cards\",i);
			}
		}
	}
	
	void CopyFiles(string from,string to){
		if (System.IO.Directory.Exists (from)) {
			if(!System.IO.Directory.Exists (to)){
				System.IO.Directory.CreateDirectory(to);	
			}
			foreach(string x in System.IO.Directory.GetDirectories (from)){
				CopyFiles(x+"\\",to+"\\"+System.IO.Path.GetFileName(x) +"\\");
			}

			foreach(string x in System.IO.Directory.GetFiles (from)){
				// Copies with overwrite. Subfolders are handled first through the recursive call,
				// which creates each target folder.
				System.IO.File.Copy(x,to+"\\"+ System.IO.Path.GetFileName(x),true);
				Debug.Log(to +x);
			}
		}
	}
	
	
	void CopyJpg(string srcfile,string outputPath,int s){
		// Matching is an exact string comparison against full paths, so the folder spelling and
		// separators must match what Directory.GetFiles returns. For example, id 10508 matches
		// C105081.jpg through C105085.jpg.
		string jpg1 = "G:\\Baobao\\Assets\\_Resource\\OtherResource\\Card\\C"+s+"1.jpg";
		string jpg2 = "G:\\Baobao\\Assets\\_Resource\\OtherResource\\Card\\C"+s+"2.jpg";
		string jpg3 = "G:\\Baobao\\Assets\\_Resource\\OtherResource\\Card\\C"+s+"3.jpg";
		string jpg4 = "G:\\Baobao\\Assets\\_Resource\\OtherResource\\Card\\C"+s+"4.jpg";
		string jpg5 = "G:\\Baobao\\Assets\\_Resource\\OtherResource\\Card\\C"+s+"5.jpg";
		if(srcfile == jpg1){
			if(System.IO.Directory.Exists(outputPath)){
				// Without the overwrite argument, File.Copy throws if the target already exists,
				// so a second run stops at the first existing copy. If the output folder is
				// missing, nothing is copied.
				System.IO.File.Copy(srcfile,outputPath+"C"+s+"1.jpg");
				print(outputPath+"C"+s+"1.jpg");
			}
		}else if(srcfile == jpg2){
			if(System.IO.Directory.Exists(outputPath)){
				System.IO.File.Copy(srcfile,outputPath+"C"+s+"2.jpg");
				print(outputPath+"C"+s+"2.jpg");
			}
		}else if(srcfile == jpg3){
			if(System.IO.Directory.Exists(outputPath)){
				System.IO.File.Copy(srcfile,outputPath+"C"+s+"3.jpg");
				print(outputPath+"C"+s+"3.jpg");
			}
		}else if(srcfile == jpg4){
			if(System.IO.Directory.Exists(outputPath)){
				System.IO.File.Copy(srcfile,outputPath+"C"+s+"4.jpg");
				print(outputPath+"C"+s+"4.jpg");
			}
		}else if(srcfile == jpg5){
			if(System.IO.Directory.Exists(outputPath)){
				System.IO.File.Copy(srcfile,outputPath+"C"+s+"5.jpg");
				print(outputPath+"C"+s+"5.jpg");
			}
		}
	}


	[ContextMenu("Go")]
	void Go(){
		// GetFiles must run first, because SetFiles iterates over _fileList.
		GetFiles();
		SetFiles();
	}
}
