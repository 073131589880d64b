// Replacement for BestHTTP on HttpClient, not its code: the request runs in the background and its
// callback runs on the main thread, at the start of the next frame.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get
    }

    public enum HTTPRequestStates
    {
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        public string DataAsText { get; internal set; }
    }

    public class HTTPRequest
    {
        static readonly HttpClient client=new HttpClient();
        readonly Uri uri;
        readonly OnRequestFinishedDelegate callback;

        public HTTPRequestStates State { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>
        /// The method argument is dropped, so every request is sent as a GET, whereas BestHTTP
        /// sends the method it is given.
        /// </summary>
        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            this.uri=uri;
            this.callback=callback;
        }

        public HTTPRequest Send()
        {
            Task.Run(async () =>
            {
                HTTPResponse response=null;
                try
                {
                    HttpResponseMessage answer=await client.GetAsync(uri);
                    response=new HTTPResponse { DataAsText=await answer.Content.ReadAsStringAsync() };
                    State=HTTPRequestStates.Finished;
                }
                catch(TaskCanceledException)
                {
                    State=HTTPRequestStates.TimedOut;
                }
                catch(Exception e)
                {
                    Exception=e;
                    State=HTTPRequestStates.Error;
                }
                Host.Post(() => callback(this, response));
            });
            return this;
        }
    }
}
