/*
 * Downloads one JSON description and then the PNGs it lists, and stores both locally once all of
 * them succeed. A subclass starts m_JsonRequest and overrides RequestPngs, GetPersistentPath and
 * DownloadedSuccessfull. FixedUpdate polls the requests through their states: JSON done, then PNGs
 * requested, then all done or any error. The requests themselves are run and retried by the base
 * negotiator. The JSON is written to PlayerPrefs under m_PrefsKey only after every PNG file is
 * saved.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class UniversalServerAdverts <T> : UniversalServerNegotiator
{
    protected JsonRequest<T> m_JsonRequest;
    /// <summary>
    /// Stays null until the JSON has completed. Its null or non-null value is what tells
    /// FixedUpdate which stage it is in.
    /// </summary>
    protected List<PngRequest> m_PngRequests;
    protected string m_PrefsKey;

    public UniversalServerAdverts (string prefsKey)
	{
        m_PrefsKey = prefsKey;
	}

    protected virtual void DownloadMainJson ()
    {
    }

    protected Texture2D LoadPersistentImage(string path)
    {
        Texture2D t = null;
        try
        {
            if (File.Exists(path))
            {
                Texture2D tex = new Texture2D(2,2, TextureFormat.DXT5, false);
                byte[] imgBytes = File.ReadAllBytes(path);
                // A failed decode destroys the texture and throws. The catch below turns every
                // failure into a null result.
                if (!tex.LoadImage(imgBytes))
                {
                    Destroy(tex);
                    throw new Exception("Cant load image " + path);
                }
                tex.EncodeToPNG();
                tex.filterMode = FilterMode.Point;
                tex.wrapMode = TextureWrapMode.Repeat;
                tex.Apply();
                t = tex;
            }
        }
        catch (Exception) {}
        return t;
    }

	protected void FixedUpdate ()
	{
        // Runs in every physics step, with nothing to do until a subclass has set m_JsonRequest.
        if (m_JsonRequest != null)
        {
            // Error is seen here only after the retries run out, because each retry resets the
            // state to Initial before it waits.
            if (m_JsonRequest.State == ServerRequestState.Error)
            {
                Debug.Log("Cant download json request so abort update "+this);
                m_JsonRequest = null;
            }
            else if (m_JsonRequest.State == ServerRequestState.Completed)
            {
                if (m_PngRequests == null)
                {
                    Debug.Log("Main json OK "+this);
                    // RequestPngs must create m_PngRequests before it calls AddPngRequest, and it
                    // must leave it non-null. Otherwise this branch runs again on the next step.
                    RequestPngs(m_JsonRequest.GetObject());
                }
                else
                {
                    // The PNGs count as finished only when every one is Completed. A single Error
                    // abandons the whole download.
                    bool allDone = true;
                    bool anyError = false; 
                    foreach (PngRequest pr in m_PngRequests)
                    {
                        if (pr.State != ServerRequestState.Completed)
                        {
                            allDone = false;
                        }
                        if (pr.State == ServerRequestState.Error)
                        {
                            anyError = true;
                        }
                    }
                    if (anyError)
                    {
                        Debug.Log("Textures download has errors "+this);
                        m_JsonRequest = null;
                        m_PngRequests = null;
                    }
                    else if (allDone)
                    {
                        Debug.Log("Full download OK "+this);
                        bool saveOk = false;
                        try
                        {
                            foreach (PngRequest pr in m_PngRequests)
                            {
                                // The raw downloaded bytes are written, not the decoded textures,
                                // each as name plus ".png".
                                SaveFile(GetPersistentPath(), pr.GetData(), pr.GetName() + ".png");
                            }
                            saveOk = true;
                        }
                        catch (Exception) 
                        {
                            Debug.Log("Saving textures problem "+this);
                            saveOk = false;
                            m_JsonRequest = null;
                            m_PngRequests = null;
                        }
                        if (saveOk)
                        {
                            string json = m_JsonRequest.GetJson();
                            // The JSON is stored only now, so a saved key always follows a
                            // complete set of image files.
                            PlayerPrefs.SetString(m_PrefsKey, json);
                            PlayerPrefs.Save();
                            Debug.Log("Full save OK "+this);
                            DownloadedSuccessfull();
                            m_JsonRequest = null;
                            m_PngRequests = null;
                        }
                    }
                }
            }
        }
	}

    protected void AddPngRequest (string url, string name)
    {
        PngRequest pr = new PngRequest(url,name);
        Request(pr);
        // The request is started before it is added. FixedUpdate sees it in the list on its next
        // step.
        m_PngRequests.Add(pr);
    }

    protected virtual void RequestPngs(T objects)
    {
        Debug.Log("Json no requests for pngs"+this);
        // With no override, the JSON alone does nothing, and the download is dropped.
        m_JsonRequest = null;
    }

    protected virtual void DownloadedSuccessfull()
    {
	}

    //SAVE
    protected virtual void SaveFile(string path, byte[] bytes, string name)
    {
        if (!IsInsideFolder(path, name))
        {
            // Throwing here lets the loop in FixedUpdate catch the error and abandon the download.
            throw new Exception("Invalid file name " + name);
        }

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        File.WriteAllBytes(path + name, bytes);
    }

    private static bool IsInsideFolder(string folder, string name)
    {
        string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        string target = Path.GetFullPath((folder ?? string.Empty) + name);
        return target.StartsWith(baseDir, StringComparison.Ordinal);
    }

    protected virtual string GetPersistentPath()
    {
        // An empty path makes IsInsideFolder check names against the current directory.
        return string.Empty;
    }

}
