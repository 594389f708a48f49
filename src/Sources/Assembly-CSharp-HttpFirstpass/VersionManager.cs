/*
 * Keeps local resource files in step with a server by comparing two Version.xml manifests that map
 * relative paths to MD5 values. CheckUpdate reads the local manifest if one exists, then the one
 * under netDataPath. OnXmlLoaded saves the server copy when it differs, and CreateUpdateList
 * queues loaders for changed or new files and deletes files that are no longer listed. UpdateLoad
 * runs on a repeating invoke: it polls loadingList, which normally holds up to maxConcurrency
 * loaders, and refills it from updateList, while LoadRes lets callers start one file at once.
 * PlayerPrefs keeps each file's MD5 keyed by its relative path.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

namespace VersionControl
{
	public class VersionManager : MonoBehaviour
	{
		/// <summary>
		/// /版本文件名
		/// </summary>
        const string versionXML = "Version.xml";
		
		/// <summary>
		/// Set only by the Instance getter, so a VersionManager added to a GameObject elsewhere is
		/// not what Instance returns.
		/// </summary>
		static VersionManager instance=null;

		public OnUpdateFinish onUpdateFinish;

		/// <summary>
		/// /更新类型 BackgroundLoad 背景更新 
		/// Preload 预加载更新 
		/// OnlyByNeed 只按需加载 
		/// </summary>
		public UpdateType updateType;

		/// <summary>
		/// Both paths are joined to relative paths by plain concatenation, so each must already end
		/// with a separator.
		/// </summary>
		string dataPath="";
		string netDataPath="";

		IProgress progress;
		WWW versionWObj;
		
		//本地版本信息列表
		Dictionary<string,FileMD5> localVersion;
		//服务器上版本信息列表
		Dictionary<string,FileMD5> webVersion;

		//正在加载的对象列表。长度限3个
		List<FileLoader> loadingList=new List<FileLoader>();
		//加载完毕的对象队列
		Queue<FileLoader> updateList=new Queue<FileLoader>();
		/// <summary>
		/// Relative path to loader for every file still waiting to download; a successful download
		/// removes its entry.
		/// </summary>
		Dictionary<string,FileLoader> updateDic=new Dictionary<string, FileLoader>();

		/// <summary>
		/// Shared scratch field that LoadRes, UpdateLoad and UpdateFinish each overwrite.
		/// </summary>
		FileLoader loadObj=null;

		//每帧加载最大数量
		int maxConcurrency=3;
		//每多少时间加载
		float repeatRate=0.2f;
		
		bool isUpdatingBack=false;

		bool mResult;

		/// <summary>
		/// 加载过程中需要更新的图片个数
		/// </summary>
		int totalCount=0;

		/// <summary>
		/// Successful downloads other than Version.xml, shown against totalCount in the progress
		/// tips.
		/// </summary>
		int count=0;

		/// <summary>
		/// Prefix for progress tips; a "count/total" suffix is appended to it.
		/// </summary>
		string progressText;

		//用作检测重复下载version.xml
		bool GetVwesionList=false;
		//标记加载过程中， 是否发现下载失败的情况。
		bool loadError=false;

		public static VersionManager Instance
		{
			get
			{
				if(instance==null)
				{
					GameObject go=new GameObject("VersionManager");
					DontDestroyOnLoad(go);
					instance=go.AddComponent<VersionManager>();
				}
				return instance;
			}
		}
		
		FileLoader CreateFileLoader(FileMD5 file,Action<bool> onLoadOK=null)
		{
			// onLoadOK may be null here; callers add callbacks later with +=.
			return new WebClientLoader(file,netDataPath,dataPath,onLoadOK);
		}

		public void InitPath(string localPath,string netPath)
		{
			dataPath=localPath;
			netDataPath=netPath;
		}

		/// <summary>
		/// 开始更新资源。
		/// </summary>
		/// <param name="onFinish">资源更新完成时调用。</param>
		/// <param name="updateType">资源更新方式。即：背景更新、预先更新、只按需更新。<See cref="updateType"/></param>
		/// <param name="progress">资源下载进度条。</param>
		/// <param name="progressText">资源进度条的提示信息。</param>
		public void CheckUpdate(OnUpdateFinish onFinish, UpdateType updateType, IProgress progress = null, string progressText = null)
		{
			print("Start Checking Resource Version!");
			onUpdateFinish = onFinish;
			this.updateType=updateType;
			this.progress=progress;
			this.progressText=progressText;
			// Only Preload shows the progress bar, because other modes report finish before or
			// without downloading.
			if( progress!=null &&  this.updateType==UpdateType.Preload )
			{
				progress.Show(true);
				progress.SetTips(progressText);
			}


			if(File.Exists(dataPath+versionXML))
			{
				StartCoroutine(LoadXml("file://"+dataPath));
			}
			else
			{
				DownLoadVewsionXml();
			}
		}

		void DownLoadVewsionXml()
		{
			// If no manifest load has completed within 5 seconds, WaitCheck stops all coroutines,
			// including the pending LoadXml, and starts both again.
			StartCoroutine(WaitCheck());
			StartCoroutine(LoadXml(netDataPath));
		}

		IEnumerator WaitCheck()
		{
			yield return new WaitForSeconds(5);
			if(!GetVwesionList )
			{
				Debug.Log("重复下载Versionxml");
				StopAllCoroutines();
				DownLoadVewsionXml();
			}
		}
		
		IEnumerator LoadXml(string dirPath)
		{			
			WWW www=new WWW(dirPath+versionXML);
			yield return www;
			// Set even when the request fails, which stops the WaitCheck retry.
			GetVwesionList=true;
            print("Loaded Xml:" + dirPath + versionXML);
			if(string.IsNullOrEmpty(www.error))
			{
				OnXmlLoaded(dirPath,www);
			}
			else
			{
				UpdateFinish(false);
			}
		}


		/// <summary>
		/// Callback handed to XmlUtil that turns one parsed node's fields into a FileMD5.
		/// </summary>
		FileMD5 AnalysisXmlNode(Dictionary<string,string> dicBody)
		{
			return new FileMD5(dicBody);
		}


		void OnXmlLoaded(string dirPath,WWW wwwObj)
		{
			// dirPath tells OnXmlLoaded which manifest arrived, so it must match the exact string
			// that CheckUpdate or OnXmlLoaded passed.
			if(dirPath=="file://"+dataPath)
			{
                localVersion=XmlUtil.Instance.AnalysisXmlString<FileMD5>(wwwObj.text,"object","relativePath",AnalysisXmlNode);
				wwwObj.Dispose();
				StartCoroutine(LoadXml(netDataPath));
			}
			else if(dirPath==netDataPath)
			{
                webVersion = XmlUtil.Instance.AnalysisXmlString<FileMD5>(wwwObj.text, "object", "relativePath", AnalysisXmlNode);
				print("Local Version:"+(localVersion==null?string.Empty:localVersion[versionXML].MD5str));
				print("Web Version:"+(webVersion==null?string.Empty:webVersion[versionXML].MD5str));
				
				// Assumes each manifest lists Version.xml itself, because its MD5 is compared. The
				// server copy is written when there is no local manifest or the two MD5 values
				// differ.
				if(localVersion==null || (webVersion!=null && localVersion[versionXML].MD5str!=webVersion[versionXML].MD5str ))
				{
					SaveToLocal(wwwObj,dataPath,versionXML);
				}
				// Sets totalCount, which every branch below reads.
				CreateUpdateList();
				switch(updateType)
				{
					case UpdateType.Preload:
						if(totalCount>0)
						{
							if(progress!=null)
							{
								progress.SetTips(progressText+"  0/"+totalCount);
							}
							InvokeUpdateLoad();
						}
						else
						{
							print("There is no new Resource to update!");
							UpdateFinish(true);
						}
					break;
					case UpdateType.OnlyByNeed:
						// The queue stays built but idle until LoadRes pulls files from it.
						UpdateFinish(true);
						//将需加载的文件列表，存放到一个队列中，如果调用加载接扣，再依次进行加载
					break;
					case UpdateType.BackgroundLoad:
						UpdateFinish(true);//背景加载则直接表明更新成功
						if(totalCount >0)
						{
							InvokeUpdateLoad();
						}
					break;
				}
            }
		}


        public bool IsFileNeedUpdate(string relativePath)
		{
			return updateDic.ContainsKey(relativePath);
		}


        /// <summary>
        /// 用于游戏中途，资源/的加载(只按需加载)
		/// </summary>
		/// <param name="relativePath">AB包名称</param>
		/// <param name="callback">包完成后的回调事件</param>
		public void LoadRes(string relativePath,Action<bool> callback)
		{
			// A file already downloading only gets the extra callback. Otherwise the queued loader
			// is used, or a new one is made for a path that is not queued. It is taken out of the
			// wait queue and started at once, even past maxConcurrency.
			int i, count;
			FileLoader foo;
			for(i=0, count= loadingList.Count;i<count;i++)
			{
				foo= loadingList[i];
                if (foo.file.relativePath == relativePath)
				{
					if(callback!=null)
					{
						foo.onLoadOK += callback;
					}
					return;
				}
			}
            loadObj = updateDic.ContainsKey(relativePath) ? updateDic[relativePath] : CreateFileLoader(new FileMD5(relativePath), null);
			// The queue is rebuilt without this loader so the same file is not downloaded twice.
			updateList = new Queue<FileLoader>(updateList.Where(f => f != loadObj));
			
			loadObj.onLoadOK += callback;
			
			RealLoad(loadObj);

			if(!IsInvoking("UpdateLoad"))
			{
				InvokeRepeating("UpdateLoad",0.1f,repeatRate);
			}

		}


		void InvokeUpdateLoad()
		{
			if(!IsInvoking("UpdateLoad"))
			{
				InvokeRepeating("UpdateLoad",0.1f,repeatRate);
			}
		}
		
		List<FileLoader> removeList=new List<FileLoader>();
		
		void UpdateLoad()
		{
			loadError=false;
			int i,count;
			removeList.Clear();
			for(i=0, count= loadingList.Count;i<count;i++)
			{
				loadObj = loadingList[i];
				if(loadObj.isDone)
				{

					if(!string.IsNullOrEmpty(loadObj.error))
					{
                        // A retried file in OnlyByNeed restarts at once, and continue keeps it in
                        // loadingList. In other modes it goes to the back of the wait queue and
                        // leaves loadingList.
                        if (loadObj.NeedLoadAgain)
						{
                            if (this.updateType == UpdateType.OnlyByNeed)
							{
								//立即重新加载
								RealLoad(loadObj);
								continue;
							}
							else
                                //将文件重新放入等待队列中，等优先级高的文件队列处理完毕后，在进行重新家在。避免“为什么刚刚下载下来的文件，怎么又要一次下载”
                                updateList.Enqueue(loadObj);

						}
						else
						{
                            print("文件下载失败:" + loadObj.fileNetPath + "\nError Msg:" + loadObj.error);
							// In Preload, any failure in this pass ends the whole update with
							// false.
							loadError=true;
							if(loadObj.onLoadOK!=null)
							{
                                loadObj.onLoadOK(false); 
							}
						}
						
					}
					else
					{
                        // Version.xml is not counted because totalCount never includes it.
                        if (loadObj.file.relativePath != versionXML)
						{
							this.count++;
                            print("文件下载完成:" + loadObj.fileNetPath + "\n SavePath:" + loadObj.savePath + "");
							if(progress != null)
							{
								progress.SetTips(progressText+"  "+this.count+"/"+totalCount);
								progress.Update(this.count/(float)totalCount);
							}
							if(loadObj.onLoadOK!=null)
							{
                                loadObj.onLoadOK(true);
							}
                            if (updateDic.ContainsKey(loadObj.file.relativePath))
							{
                                // The stored MD5 lets IsUpdateFile treat this file as current next
                                // time; loaders that LoadRes made for unqueued paths are not
                                // recorded.
                                PlayerPrefs.SetString(loadObj.file.relativePath, loadObj.file.MD5str);
                                updateDic.Remove(loadObj.file.relativePath);
							}

						}

					}

					removeList.Add(loadObj);
				}
			}


			// Removal waits until the scan ends so the list is not changed while it is indexed.
			for(i=0,count=removeList.Count;i<count;i++)
			{
				loadingList.Remove(removeList[i]);
			}
			if(updateType!=UpdateType.OnlyByNeed) 
			{
				if(loadError && updateType==UpdateType.Preload)
				{//下载发生错误了
					UpdateFinish(false);
					return;
				}
				
				// Fills free slots from the wait queue; for example, with maxConcurrency 3 and one
				// loader running, two are dequeued.
				loadObj = HasFreeLoader() ? GetFromWaitQueue() : null;
				while(loadObj!=null)
				{
					RealLoad(loadObj);
					loadObj = HasFreeLoader() ? GetFromWaitQueue() : null;
				}
			}
			// For OnlyByNeed this only stops polling; the next LoadRes starts it again.
			if(loadingList.Count<=0)
			{
				StopUpdate();
				if(updateType==UpdateType.Preload)
				{
					UpdateFinish(true);
				}
			}	
		}
		
		void RealLoad(FileLoader loader)
		{
			// Stops a loader that LoadRes and the queue both reach from starting twice.
			if(loadingList.Contains(loader))
				return;
			loader.StartLoad();
			loadingList.Add(loader);
		}


		FileLoader GetFromWaitQueue()
		{
            if (updateList.Count > 0)
            {
                return updateList.Dequeue();
            }
            else
            {
                return null;
            }
        }
		
		bool HasFreeLoader()
		{
			return loadingList.Count < maxConcurrency;
		}
		
		/// <summary>
		/// The progress bar closes only on success. Open file streams of running loaders are
		/// closed, but the loaders stay in loadingList.
		/// </summary>
		void UpdateFinish(bool result)
		{
			mResult=result;
			if(mResult)
			{
				if(progress!=null)
				{
                    progress.Close();
				}
			}
			int i, count;
			for(i=0, count= loadingList.Count;i<count;i++)
			{
				loadObj= loadingList[i];
				if(loadObj.fileStream!=null)
					loadObj.fileStream.Close();
			}
			if(onUpdateFinish!=null)
			{
				onUpdateFinish(mResult);
			}
			StopUpdate();
		}
		
		void StopUpdate()
		{
			if(IsInvoking("UpdateLoad"))
			{
				CancelInvoke("UpdateLoad");
			}
		}



	
		/// <summary>
		/// Each local entry is either checked against its server entry, which is then removed from
		/// webVersion so it is not checked twice, or its file is deleted when the server no longer
		/// lists it. Remaining server entries are new files. Example: local {a,b}, server {b,c}
		/// deletes a, then checks b and c.
		/// </summary>
		void CreateUpdateList()
		{
			updateList.Clear();
			FileMD5[] list;
			FileMD5 file;
			
			int i,count;
			if(localVersion==null)
			{
				list = webVersion.Values.ToArray();
				for(i=0,count=list.Length;i<count;i++)
				{
					file=list[i];
                    if (file.relativePath == versionXML) continue;
                    CheckFileUpdate(file);
				}
			}
			else
			{
				list = localVersion.Values.ToArray();
				for(i=0,count=list.Length;i<count;i++)
				{
					file=list[i];
                    if (file.relativePath == versionXML) continue;
                    if (webVersion.ContainsKey(file.relativePath))
                    {
                        CheckFileUpdate(webVersion[file.relativePath]);
                        webVersion.Remove(file.relativePath);
					}
					else
					{
                        DeleteFile(file.relativePath);
					}
				}

				list = webVersion.Values.ToArray();
				for(i=0,count=list.Length;i<count;i++)
				{
					file=list[i];
                    if (file.relativePath == versionXML) continue;
                    CheckFileUpdate(file);
				}
			}			
			
			totalCount=updateList.Count;
		}
		
		void CheckFileUpdate(FileMD5 file)
		{
			//webFile 不存在或者 MD5不一样 ，需下载
			
            if (IsRelativeToDataPath(file.relativePath) && IsUpdateFile(file))
			{
                FileLoader loader = CreateFileLoader(file);
				updateList.Enqueue(loader);
                updateDic.Add(file.relativePath, loader);
                // Drops any existing copy before downloading the new one.
                DeleteFile(file.relativePath);
			}
		}
        /// <summary>
        /// Paths containing "ServerList.xml" always download. Otherwise a file is current only if
        /// it exists and its stored MD5 matches the manifest. If not, the new MD5 is stored and
        /// CheckFileUpdate's DeleteFile clears that key again when the file existed.
        /// </summary>
        bool IsUpdateFile(FileMD5 file)
        {
            if (file.relativePath.Contains("ServerList.xml"))
                return true;
            if (File.Exists(dataPath + file.relativePath) &&
				PlayerPrefs.HasKey(file.relativePath) &&
				file.MD5str==PlayerPrefs.GetString(file.relativePath))
            {
                return false;
            }
			PlayerPrefs.SetString(file.relativePath,file.MD5str);
            return true;
        }
		void PrintUpdateList()
		{
			FileLoader[] files = updateList.ToArray();
            string result = "There is " + files.Length + " new Resource to update :";
			int i,count;
			for(i=0,count=files.Length;i<count;i++)
			{
                result += "\n" + files[i].fileNetPath;
			}
			print(result);
		}
		
		
		/// <summary>
		/// An empty path counts as inside dataPath; both slash kinds split segments.
		/// </summary>
		bool IsRelativeToDataPath(string relativePath)
		{
			if (string.IsNullOrEmpty(relativePath))
				return true;
			string[] parts = relativePath.Split('/', '\\');
			for (int i = 0; i < parts.Length; i++)
			{
				if (parts[i] == "..")
					return false;
			}
			return true;
		}

		/// <summary>
		/// The PlayerPrefs key is removed only when the file existed.
		/// </summary>
		void DeleteFile(string relativePath)
		{
            if (!IsRelativeToDataPath(relativePath)) return;
            string path = dataPath + relativePath;
			if(File.Exists(path))
			{
				File.Delete(path);
                if (PlayerPrefs.HasKey(relativePath))
				{
                    PlayerPrefs.DeleteKey(relativePath);
				}
			}
		}
		
		/// <summary>
		/// Returns without writing when GameStart.Instance.isSaveRes is false. An existing file is
		/// deleted before rewrite, and a missing directory is created. www is disposed, so callers
		/// must not use it afterwards.
		/// </summary>
		void SaveToLocal(WWW www,string dirPath,string relativePath)
        {
            if (!GameStart.Instance.isSaveRes) return;
            byte[] bytes = www.bytes;
            string path = dirPath + relativePath;
            string _dir=System.IO.Path.GetDirectoryName(path);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            else if(!Directory.Exists(_dir))
            {
                Directory.CreateDirectory(_dir);
            }
            FileStream fs = new FileStream(path, FileMode.Create);
            if (fs.CanWrite)
            {
                fs.Write(bytes, 0, bytes.Length);
            }
            fs.Close();
            DisposeWWW(www);
        }

		void DisposeWWW(WWW www)
		{
			if(www.assetBundle!=null)
			{
				// Passing false frees the bundle data but keeps objects already loaded from it.
				www.assetBundle.Unload(false);
			}
			www.Dispose();
		}
		
		/// <summary>
		/// Receives true on success and false when a manifest load or a Preload download fails.
		/// </summary>
		public delegate void OnUpdateFinish(bool result);
	}
}
