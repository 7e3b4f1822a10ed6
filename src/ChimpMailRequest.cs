/*
 * Holds a subscribe request for one email address, built on ServerRequest. The constructor stores
 * the URL, body, headers and address. Run starts the WWW transfer, and HandleError then reads the
 * response body as a ChimpMailResult.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

public class ChimpMailResult
{
    public string status;
    public int code;
    public string name;
    public string error;
}

public class ChimpMailRequest : ServerRequest
{
    protected string m_Url;
    protected byte[] m_Data;
    protected string m_Email;
    protected Dictionary<string, string> m_Headers;

    public ChimpMailRequest(string url, byte[] data, string mail, Dictionary<string, string> headers)
    {
        m_Url = url;
        m_Data = data;
        m_Email = mail;
        Tries = 3;
        RetryWait = 5;
        m_Headers = headers;
    }


    public override bool HandleError()
    {
        try
        {
            // Www is the transfer created by Run, so this relies on Run having been called. A body
            // that is not valid JSON makes FromJson throw, and the catch then returns false.
            string str = Encoding.UTF8.GetString(Www.bytes);
            ChimpMailResult result = JsonUtility.FromJson<ChimpMailResult>(str);
            return true;
        }
        catch (Exception) {}

        return false;
    }

    public override void Run()
    {
        // WWW sends a POST when it is given a body, with m_Headers added as request headers.
        Www = new WWW(m_Url, m_Data, m_Headers);
    }

    public string GetMail()
    {
        return m_Email;
    }
    

    public override string ToString()
    {
        return "subscribe " + m_Email;
    }
}
