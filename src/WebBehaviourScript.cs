/*
 * Sends a form by HTTP POST in a coroutine and reports the outcome to an optional callback, along
 * with a context object the caller supplies. In the editor no request is made: the callback is
 * called at once, with success set by whether the device reports any network.
 */
using UnityEngine;
using System.Collections;

public class WebBehaviourScript : MonoBehaviour
{
	public bool posting
	{
		get;
		private set;
	}
	
	private WWW www = null;
	private PostCallback callback = null;
	private object context = null;

	private void Awake()
	{
		
	}

	private void Start()
	{
		
	}

	private void Update()
	{
		
	}
	
	public bool Post(string url, WWWForm form, PostCallback callback = null, object context = null)
	{
		// One real request at a time; posting is set only by the coroutine, so calls made in the
		// editor are never refused.
		if (posting)
		{
			return false;
		}
		
		this.callback = callback;
		this.context = context;
		
		if (!Application.isEditor)
		{
			StartCoroutine(PostRoutine(url, form));
		}
		else
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				if (Debug.isDebugBuild)
				{
					Debug.Log("*Fake* Post success, url: "+url+", form: "+form.data);
				}
				
				if(callback != null)
				{
					callback(context, true);
				}
			}
			else
			{
				if(Debug.isDebugBuild)
				{
					Debug.Log("*Fake* Post failed, url: "+url+", form: "+form.data+", error: No Network");
				}
				if(callback != null)
				{
					callback(context, false);
				}
			}
		}
		return true;
	}
	
	private IEnumerator PostRoutine(string url, WWWForm form)
	{
		posting = true;
		www = new WWW(url, form);
		yield return www;
		posting = false;
		
		// Success means the request finished with no error text.
		bool success = string.IsNullOrEmpty(www.error);
		
		if (success)
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log ("Post success, url: "+url+", form: "+form.data);
			}
		}
		else
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log ("Post failed, url: "+url+", form: "+form.data+", error: "+www.error);
			}
		}
		
		if(callback != null)
		{
			callback(context, success);
		}
		
		www.Dispose();
	}
}
