/*
 * Models one network fetch as an object that a negotiator drives. Run creates the WWW, the
 * received bytes go through SetData, and Completed turns them into a usable result. ServerRequest
 * holds the state and retry settings that all requests share. JsonRequest posts a string and
 * parses the reply into T. PngRequest fetches an image into a texture and keeps the raw bytes in
 * Data for saving. Reset clears the results so the same object can be run again.
 */
using System;
using UnityEngine;

public class ServerRequestConstant
{
    public const int DefaultTries = 4; 
    /// <summary>
    /// Seconds to wait between a failed attempt and the next one; the negotiator passes it to
    /// WaitForSeconds.
    /// </summary>
    public const int defaultRetryWait = 3;  
}

public class ServerRequest
{
    public WWW Www;
    public byte[] Data;
    public ServerRequestState State;
    /// <summary>
    /// Counts down on each retry, and Reset does not restore it. With the default of 4, a request
    /// gets one first attempt plus at most four retries.
    /// </summary>
    public int Tries = ServerRequestConstant.DefaultTries; 
    public int RetryWait = ServerRequestConstant.defaultRetryWait;  

    /// <summary>
    /// Returning true lets a response that carries an error string go on to SetData, instead of
    /// failing at once.
    /// </summary>
    public virtual bool HandleError()
    {
        return false;
    }

    public virtual void SetData (byte[] data)
    {
        // Throwing here turns an empty response into a failed attempt, which the negotiator then
        // retries.
        if (data==null || data.Length==0)
        {
            throw new Exception("Empty data received");
        }
        Data = data;
    }

    public byte[] GetData ()
    {
        return Data;
    }

	public virtual void Completed ()
    {
    }

    public virtual void Run()
    {
    }

    public virtual void Reset ()
    {
        Data = null;
        State = ServerRequestState.Initial;
    }
}

public class JsonRequest <T> : ServerRequest
{
    protected string m_Url;
    protected string m_IniJson;
    protected T m_T = default(T);
    protected string m_Json = string.Empty;

    public JsonRequest (string url, string json)
    {
        m_Url = url;
        m_IniJson = json;
    }

    public override void Run()
    {
        Debug.Log("aaa");
        WWWForm form = new WWWForm();
        form.AddField("text", m_IniJson);
        Www = new WWW(m_Url, form); //post with json in body
    }

    public override void Completed ()
    {
        string json = System.Text.Encoding.UTF8.GetString(Data);
        // A body that JsonUtility cannot parse throws here, and the negotiator counts that as a
        // failed attempt.
        m_T = JsonUtility.FromJson<T>(json);
        m_Json = json;
    }

    public T GetObject()
    {
        return m_T;
    }

    public string GetJson()
    {
        return m_Json;
    }

    public override void Reset ()
    {
        base.Reset();
        m_T = default(T);
        m_Json = string.Empty;
    }
}

public class PngRequest : ServerRequest
{
    protected string m_Url;
    protected string m_Name;
    protected Texture2D m_Texture;

    public PngRequest (string url, string name)
    {
        m_Url = url;
        m_Name = name;
    }

    public override void Run()
    {
        Www = new WWW(m_Url);
    }

    public string GetName()
    {
        return m_Name;
    }

    public override void Completed ()
    {
        Texture2D texture = new Texture2D (1, 1, TextureFormat.DXT5, false);
        Www.LoadImageIntoTexture (texture); //setups size
        // The WWW is disposed once the texture is built. The negotiator read its bytes into Data
        // before calling Completed.
        Www.Dispose();
        texture.EncodeToPNG();
        texture.filterMode = FilterMode.Point;
        texture.wrapMode = TextureWrapMode.Repeat;
        texture.Apply ();
        m_Texture = texture;
    }

    public Texture2D GetTexture()
    {
        return m_Texture;
    }

    public override void Reset ()
    {
        base.Reset();
        m_Texture = null;
    }

    public override string ToString ()
    {
        return "Png file " + m_Url + " " + m_Name;
    }
}
