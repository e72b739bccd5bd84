/*
 * Loads files from the temporary cache directory one at a time in the background and keeps the
 * results for later lookup. LoadFile queues a LoadItem for a file that exists on disk. Whenever no
 * load is running, Update starts a coroutine for the first item not yet loaded, and that coroutine
 * marks the item loaded and calls its callback with success or failure. Loaded items stay in the
 * queue as a cache that GetFileData reads until UnloadFile disposes and removes them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One queue entry. Its callback may hold several delegates combined by repeated LoadFile calls,
/// and lastModified is read from the file when it is queued.
/// </summary>
public class LoadItem
{
    public string file;
    public LoadCallback callback;
    public WWW www;
    public bool loaded = false;
    public System.DateTime lastModified;
}

public class BackgroundLoadManagerScript : MonoBehaviour
{
    public bool debugOutput = false;
 
    private List<LoadItem> loadQueue = new List<LoadItem>();
    public static BackgroundLoadManagerScript instance { get; private set; }
    /// <summary>
    /// Only one load runs at a time. The flag is set as soon as the coroutine starts, because
    /// StartCoroutine runs it up to its first yield, so the next Update cannot start a second load.
    /// </summary>
    private bool loading = false;
    private LoadItem itemBeingLoaded = null;
    private string localStorageDir;
    string wwwFileRoot = "file:///";

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
        localStorageDir = Application.temporaryCachePath + "/";
    }

    void Start()
    {
        
    }
 
   	void Update()
	{
        if (!loading)
        {
            LoadItem item = GetNextItemToLoad();
            if (item != null)
            {
                StartCoroutine(StartLoading(item));
            }
        }
    }
 
    private IEnumerator StartLoading(LoadItem item)
    {
        loading = true;
        itemBeingLoaded = item;
        if (Debug.isDebugBuild && debugOutput == true)
        {
            Debug.Log("BackgroundLoadManagerScript: Started loading: " + item.file);
        }
        // Builds a file URL from the cache directory and the file name.
        item.www = new WWW(wwwFileRoot + localStorageDir + item.file);

        yield return item.www;
 
        if (string.IsNullOrEmpty(item.www.error))
        {
            if (Debug.isDebugBuild && debugOutput == true)
            {
                Debug.Log("BackgroundLoadManagerScript: Finished loading: " + item.file);
            }
            item.loaded = true;
            if (item.callback != null)
            {
                item.callback(item.file, true);
            }
        }
        else
        {
            if (Debug.isDebugBuild && debugOutput == true)
            {
                Debug.Log("BackgroundLoadManagerScript: Error loading: " + item.file + ", " + item.www.error);
            }
            // A failed item is removed from the queue so it is not retried on every frame; a later
            // LoadFile queues it afresh if the file still exists.
            UnloadFile(item.file);            
            if (item.callback != null)
            {
                item.callback(item.file, false);
            }
        }

        itemBeingLoaded = null;
        loading = false;
    }
 
    private LoadItem GetNextItemToLoad()
    {
        foreach (LoadItem item in loadQueue)
        {
            if (!item.loaded)
            {
                return item;
            }
        }
        return null;
    }

    public bool LoadFile(string file, LoadCallback callback)
    {
        // An existing entry is reused. If it is already loaded, the callback runs immediately;
        // otherwise the callback is added to the entry's callbacks. Either way, true is returned.
        LoadItem item = GetItemByFile(file);
        if (item != null)
        {
            // allow this object to add its callback to be notified once loaded
            if (callback != null)
            {
                if (item.loaded)
                {
                    callback(file, true);
                }
                else
                {
                    item.callback += callback;
                }
            }
            return true;
        }

        // check the file exists
        if (!File.Exists(localStorageDir + file))
        {
            // A missing file is not queued, and this is the only case in which LoadFile returns
            // false.
            return false;
        }

        // add a new request
        LoadItem newItem = new LoadItem();
        newItem.file = file;
        newItem.callback = callback;
        newItem.lastModified = File.GetLastWriteTime(localStorageDir + file);        
        loadQueue.Add(newItem);
        return true;
    }

    public void UnloadFile(string file)
    {
        LoadItem item = GetItemByFile(file);
        if (item != null)
        {
        	if (item.www != null)
        	{
   				item.www.Dispose();
        	}
            loadQueue.Remove(item);
        }
    }

    public WWW GetFileData(string file, out System.DateTime lastModified)
    {
        LoadItem item = GetItemByFile(file);
        if (item != null && item.loaded)
        {
            lastModified = item.lastModified;
            return item.www;
        }
        else
        {
            // When nothing loaded is found, lastModified falls back to today's date and null is
            // returned.
            lastModified = System.DateTime.Today;
            return null;
        }
    }

    private LoadItem GetItemByFile(string file)
    {
        foreach (LoadItem item in loadQueue)
        {
            // Linear search that returns the first match; each file has one entry because LoadFile
            // reuses existing ones.
            if (item.file.CompareTo(file) == 0)
            {
                return item;
            }
        }
        return null;
    }

    public bool IsLoading()
    {
        return loading;
    }
    
    public bool IsLoading(string file)
    {
        if (loading && itemBeingLoaded != null && itemBeingLoaded.file.CompareTo(file) == 0)
        {
            return true;
        }
        return false;
    }

    public bool PendingLoad(string file)
    {
        LoadItem item = GetItemByFile(file);
        // True from queueing until the load succeeds; a failed load removes the entry, so it is
        // false after that as well.
        return (item != null && !item.loaded); 
    }
}
