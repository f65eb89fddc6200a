/*
 * Builds one HTTP request from a URL, string parameters and a callback, then runs as a Unity
 * coroutine. StartRequest sends a GET when there are no parameters and a form POST otherwise.
 * StartJsonRequest posts the parameters as a JSON object. Set the URL and parameters before
 * starting. The callback gets a single string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WebRequest 
{
	public delegate void stringDelegate(string result);
	Dictionary<string, string> mParams = new Dictionary<string, string>();
	string mUrl = "";
	
	stringDelegate mCallback;
	
	public IEnumerator StartRequest()
	{
		WWWForm form;
		WWW w;
		if(mParams.Count == 0)
		{
			w = new WWW(mUrl);
		}
		else
		{
			form = new WWWForm();
			
			foreach(KeyValuePair<string, string> post_arg in mParams)
			{
				form.AddField(post_arg.Key, post_arg.Value );
			}
			w = new WWW(mUrl, form);
		}
		
		
		yield return w;
		
		if( mCallback != null ) 
			mCallback(string.IsNullOrEmpty(w.error) ? w.text : w.error );
		w.Dispose();

	}
	public IEnumerator StartJsonRequest()
	{
		string jsonString = Facebook.MiniJSON.Json.Serialize(mParams);
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		byte[] jsonBytes = encoding.GetBytes(jsonString);
		Dictionary<string, string> postHeader = new Dictionary<string, string>();
		postHeader.Add("Content-Type", "application/json");
		// Counts UTF-8 bytes, so values with multi-byte characters are sized by their encoded
		// length.
		postHeader.Add("Content-Length", jsonBytes.Length.ToString());
		WWW w = new WWW(mUrl, jsonBytes, postHeader);
		yield return w;
		if( mCallback != null ) 
			mCallback(string.IsNullOrEmpty(w.error) ? w.text : w.error );
		w.Dispose();
	}

	public void AddParam(string pName, string pdata)
	{
		// Dictionary.Add throws ArgumentException on a repeated name.
		mParams.Add(pName, pdata);
	}

	public void SetUrl(string url)
	{
		mUrl = url;
	}

	public void SetCallback( stringDelegate callback)
	{
		mCallback = callback;
	}

}
