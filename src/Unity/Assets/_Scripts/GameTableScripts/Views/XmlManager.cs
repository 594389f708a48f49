using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's XML tables: each file is registered with its key field and the parser of its records, then read
/// once through ResManager and kept.
/// </summary>
public class XmlManager
{
    // The node name of a record in every table.
    const string RecordNode = "object";

    static XmlManager instance;

    public static XmlManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new XmlManager();
            }
            return instance;
        }
    }

    // By file: turns the file's text into its table.
    private Dictionary<string, Func<string, object>> parsers = new Dictionary<string, Func<string, object>>();
    // By file: the tables read.
    private Dictionary<string, object> tables = new Dictionary<string, object>();

    public void Regsiter<T>(string file, string key, Func<Dictionary<string, string>, T> analysisNode)
    {
        parsers[file] = text => XmlUtil.Instance.AnalysisXmlString<T>(text, RecordNode, key, analysisNode);
    }

    /// <summary>
    /// Calls back with the file's records by key, once the file is read; not when it cannot be read.
    /// </summary>
    public void GetXmlData<T>(string file, Action<Dictionary<string, T>> callBack)
    {
        object table;
        if (tables.TryGetValue(file, out table))
        {
            callBack((Dictionary<string, T>)table);
            return;
        }
        ResManager.Instance.GetRes(file, loader =>
        {
            if (loader.loadError)
            {
                return;
            }
            if (!tables.TryGetValue(file, out table))
            {
                try
                {
                    table = parsers[file](loader.www.text);
                }
                catch (Exception e)
                {
                    Debug.LogError("XmlManager: cannot read " + file + ": " + e.Message);
                    return;
                }
                tables[file] = table;
            }
            callBack((Dictionary<string, T>)table);
        });
    }
}
