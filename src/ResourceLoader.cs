/*
 * Lazily created singleton that wraps reading game data: assets and TextAsset bytes through
 * Resources, and raw files under Application.persistentDataPath. Each synchronous loader logs the
 * path and the calling method when nothing is found and returns null. It also catches exceptions,
 * reports them, logs the message and returns null, so callers check for null rather than catch.
 * The streaming-assets coroutine reads through WWW only on Android.
 */
using UnityEngine;
using System.IO;
using System.Reflection;
using System;
using System.Collections;
using Object = UnityEngine.Object;

public class ResourceLoader {

    private static ResourceLoader _instance = null;
    public static ResourceLoader Instance {
        get {
            // Created on first access and then reused for every later call.
            if (_instance == null) {
                _instance = new ResourceLoader();
            }
            return _instance;
        }
    }

    public Object LoadObjectFromResources (string filePath) {
        try {
            Object _objSrc = (Object)Resources.Load(filePath);
			if (null == _objSrc) {
				Debug.LogError("ERROR - File don't load! : [filePath - " + filePath + "] => " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "::" + MethodBase.GetCurrentMethod().Name);
                return null;
            }
            return _objSrc;
        } catch (Exception e) {
            CrittercismAndroid.LogHandledException(e);
            Debug.LogError(" * Exception : " + e.Message);
        }
        return null;
    }

    public Object LoadObjectFromResources (string filePath, System.Type type) {
        try {
            // With a type, Resources.Load returns only an asset of that type, so a path holding a
            // different type yields null and takes the error log.
            Object _objSrc = (Object)Resources.Load(filePath, type);
			if (null == _objSrc) {
				Debug.LogError("ERROR - File don't load! : [filePath - " + filePath + "] => " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "::" + MethodBase.GetCurrentMethod().Name);
                return null;
            }
            return _objSrc;
        } catch (Exception e) {
            CrittercismAndroid.LogHandledException(e);
            Debug.LogError(" * Exception : " + e.Message);
        }
        return null;
    }

    public byte[] LoadByteFromResources (string filePath) {
        try {
            // The as-cast turns an asset that is not a TextAsset into null, which takes the same
            // branch as a missing file.
            TextAsset _txtAssetSrc = (Resources.Load(filePath)) as TextAsset;
            if (null == _txtAssetSrc) {
				Debug.LogError("ERROR - File don't load! : [filePath - " + filePath + "] => " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "::" + MethodBase.GetCurrentMethod().Name);
                return null;
            }
            return _txtAssetSrc.bytes;
        } catch (Exception e) {
            CrittercismAndroid.LogHandledException(e);
            Debug.LogError(" * Exception : " + e.Message);
        }
        return null;
    }

    public IEnumerator LoadByteFromStreammingAssets(string filePath) {
		byte[] bData = null;

		if(Application.platform == RuntimePlatform.Android) {
			string _strPath;
			_strPath = Application.streamingAssetsPath;
			_strPath = _strPath + "/" + filePath;
				
			// On Android the streaming assets sit inside the packaged application, so they are
			// read through WWW rather than the File API.
			WWW www = new WWW(_strPath);
			yield return www;
					
			bData = www.bytes;
		}
    }

    public byte[] LoadByteFromFile (string filePath) {
        try {
            string _strURL = Application.persistentDataPath + "/" + filePath;
            // The path is relative to persistentDataPath; for example, "save.bin" becomes
            // persistentDataPath + "/save.bin". File.Exists is false for a directory, so that also
            // logs and returns null.
            if (!File.Exists(_strURL)) {
                Debug.LogError("ERROR - File don't load! : [filePath - " + filePath + "] => " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "::" + MethodBase.GetCurrentMethod().Name);
                return null;
            }
            // Read errors, such as the file vanishing after the check, fall to the catch and also
            // return null.
            return File.ReadAllBytes(_strURL);
        } catch (Exception e) {
            CrittercismAndroid.LogHandledException(e);
            Debug.LogError(" * Exception : " + e.Message);
        }
        return null;
    }
}
