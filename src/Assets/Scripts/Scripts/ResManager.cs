using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using VersionControl;

/// <summary>
/// The game's resources and local files. A resource that the start's resource check found changed is first
/// downloaded into the local folder by VersionManager. A resource is read from the local resource folder
/// (dataPath) when a copy is there, else from the copy shipped in StreamingAssets, else from the resource server
/// (netDataPath), whose copy is then kept in the local folder. Loaded resources are kept until RemoveRes.
/// </summary>
public class ResManager
{
    static ResManager instance;

    public static ResManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// The local resource folder, which also holds the files that the game saves.
    /// </summary>
    public string dataPath = string.Empty;

    /// <summary>
    /// The address of the resource server.
    /// </summary>
    public string netDataPath = string.Empty;

    private Dictionary<string, ResLoader> loaded = new Dictionary<string, ResLoader>();
    private Dictionary<string, ResLoader> loading = new Dictionary<string, ResLoader>();

    public void InitPath(string localPath, string netPath)
    {
        dataPath = localPath;
        netDataPath = netPath;
    }

    /// <summary>
    /// Reads a file that the game saved under dataPath; false when there is none.
    /// </summary>
    public bool ReadFromLocal(out byte[] result, string relativePath)
    {
        string path = dataPath + relativePath;
        if (File.Exists(path))
        {
            result = File.ReadAllBytes(path);
            return true;
        }
        result = null;
        return false;
    }

    public void SaveToLocal(byte[] bytes, string relativePath)
    {
        string path = dataPath + relativePath;
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllBytes(path, bytes);
    }

    public bool ContainsRes(string path)
    {
        return loaded.ContainsKey(path);
    }

    /// <summary>
    /// Gives a loaded resource, or starts loading it and gives null; the callback gets the load when it ends.
    /// </summary>
    public WWW GetRes(string path, Action<ResLoader> callBack = null)
    {
        ResLoader loader;
        if (loaded.TryGetValue(path, out loader))
        {
            if (callBack != null)
            {
                callBack(loader);
            }
            return loader.www;
        }
        if (!loading.TryGetValue(path, out loader))
        {
            loader = new ResLoader();
            loader.Url = path;
            loader.resType = ResLoader.ResType.WWW;
            loading[path] = loader;
            GameStart.Instance.StartCoroutine(Load(loader));
        }
        if (callBack != null)
        {
            loader.onLoaded += callBack;
        }
        return null;
    }

    /// <summary>
    /// A hero's model: the prefab built into the game, else its asset bundle.
    /// </summary>
    public void getHeorRes(string cardId, Action<ResLoader> callBack)
    {
        string resourcePath = "Hero/Hero_" + cardId;
        GameObject prefab = Resources.Load(resourcePath) as GameObject;
        if (prefab == null)
        {
            GetRes(Config.GetHeroPath(cardId), callBack);
            return;
        }
        ResLoader loader = new ResLoader();
        loader.Url = resourcePath;
        loader.resType = ResLoader.ResType.RESOURCE;
        loader.gameObj = prefab;
        if (callBack != null)
        {
            callBack(loader);
        }
    }

    public void RemoveRes(string[] paths)
    {
        foreach (string path in paths)
        {
            ResLoader loader;
            if (loaded.TryGetValue(path, out loader))
            {
                loaded.Remove(path);
                loader.www.Dispose();
            }
        }
    }

    private IEnumerator Load(ResLoader loader)
    {
        if (VersionManager.Instance.IsFileNeedUpdate(loader.Url))
        {
            // From the next frame: VersionManager stops its loading when its check's callback, which asks for the
            // first resources, returns.
            yield return null;
            bool done = false;
            VersionManager.Instance.LoadRes(loader.Url, result => done = true);
            while (!done)
            {
                yield return null;
            }
        }
        string localPath = dataPath + loader.Url;
        string shippedPath = Application.streamingAssetsPath + "/" + loader.Url;
        bool fromServer = false;
        string url;
        if (File.Exists(localPath))
        {
            url = "file://" + localPath;
        }
        else if (File.Exists(shippedPath))
        {
            url = "file://" + shippedPath;
        }
        else
        {
            url = netDataPath + loader.Url;
            fromServer = true;
        }
        loader.www = new WWW(url);
        yield return loader.www;

        loading.Remove(loader.Url);
        loader.loadError = !string.IsNullOrEmpty(loader.www.error);
        if (loader.loadError)
        {
            Debug.LogWarning("ResManager: cannot load " + url + ": " + loader.www.error);
        }
        else
        {
            loaded[loader.Url] = loader;
            if (fromServer && GameStart.Instance.isSaveRes)
            {
                SaveToLocal(loader.www.bytes, loader.Url);
            }
        }
        Action<ResLoader> onLoaded = loader.onLoaded;
        loader.onLoaded = null;
        if (onLoaded != null)
        {
            onLoaded(loader);
        }
    }
}
