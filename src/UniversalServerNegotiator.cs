using System.Collections;
using UnityEngine;
using System;

public class UniversalServerNegotiator : MonoBehaviour
{
    public void Request (ServerRequest request)
    {
        Debug.Log("request " + request);
        request.Reset();
        request.Run();
        StartCoroutine(RequestCoroutineMethod(request));
    }

    private IEnumerator RequestCoroutineMethod(ServerRequest request)
    {
        yield return request.Www;
        try
        {
            // An error string fails the attempt unless HandleError on the request returns true.
            if (request.Www.error != null && request.Www.error != String.Empty && !request.HandleError())
            {
                throw new Exception("Receive error : " + request.Www.error);
            }
            request.SetData(request.Www.bytes); //checks validity 
            request.Completed(); //transforms to useful piece
            request.State = ServerRequestState.Completed;
            // An exception from CompletionSuccessfull also lands in the catch, so the request is
            // marked Error and retried.
            CompletionSuccessfull(request);
        }
        catch (Exception e)
        {
            Debug.Log("          Error : " + request.ToString() + " " + e.Message);
            request.State = ServerRequestState.Error;
        }

        if (request.State == ServerRequestState.Error)
        {
            Retry(request);
        }
    }

    protected virtual void Retry(ServerRequest request)
    {
        // Tries is checked before it is decremented, so a request starting with 4 gets five
        // attempts before CompletionFailed.
        if (request.Tries > 0)
        {
            Debug.Log("     Retry : " + request);
            request.Tries--;
            // Reset puts the state back to Initial during the wait, so pollers see Error only
            // after the last attempt has failed.
            request.Reset();
            StartCoroutine(RetryCoroutineMethod(request));
        }
        else
        {
            CompletionFailed(request);
        }
    }

    private IEnumerator RetryCoroutineMethod(ServerRequest request)
    {
        yield return new WaitForSeconds(request.RetryWait);
        Request(request);
    }

    protected virtual void CompletionSuccessfull(ServerRequest request)
    {
    }

    protected virtual void CompletionFailed(ServerRequest request)
    {
    }
}
