/*
 * Fetches class data on request and hands it to GroupCtrl the same way MqttHelper does.
 * GetPlayerInfo sends a GET request to LocalSetting's WebServiceUrl. When the request finishes,
 * Deserializejson loads Video_Info.json from StreamingAssets, parses it into classData, copies it
 * to MqttHelper.instance.classData and starts GroupCtrl.Startinitialization. Errors, aborts and
 * timeouts are only logged.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using System.Security;



using System;





using BestHTTP;

using Newtonsoft.Json;


using UnityEngine.Networking;



public class WebServiceManager: MonoBehaviour

{

    public static WebServiceManager instance;



    #region MV3



    #region 公有方法



    public ClassData classData;



    private void Awake()

    {

        instance=this;

    }



    public void GetPlayerInfo()

    {



        string url=LocalSetting.Default.WebServiceUrl;



        HTTPRequest request=new HTTPRequest(new Uri(url), HTTPMethods.Get, OnGetRandomInfo);



        request.Send();



    }



    private void OnGetRandomInfo(HTTPRequest originalRequest, HTTPResponse resp)

    {

        switch(originalRequest.State)

        {

            // The request finished without any problem.

            case HTTPRequestStates.Finished:



                // Only the Finished state leads on to a rebuild; every other state handled below
                // just logs.
                StartCoroutine(Deserializejson(resp.DataAsText));



                break;



            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.

            case HTTPRequestStates.Error:

                Debug.LogError("[Check] Request Finished with Error! "+(originalRequest.Exception!=null? (originalRequest.Exception.Message+"\n"+originalRequest.Exception.StackTrace):"No Exception"));

                break;



            // The request aborted, initiated by the user.

            case HTTPRequestStates.Aborted:

                Debug.LogWarning("[Check] Request Aborted!");

                break;



            // Ceonnecting to the server is timed out.

            case HTTPRequestStates.ConnectionTimedOut:

                Debug.LogError("[Check] Connection Timed Out!");

                break;



            // The request didn't finished in the given time.

            case HTTPRequestStates.TimedOut:

                Debug.LogError("[Check] Processing the request Timed Out!");

                break;

        }

    }

    #endregion



    #region Json解析(不用動)



    private IEnumerator Deserializejson(string JsonValue)
    {
        // Whatever text is passed in, the data parsed here comes from Video_Info.json in
        // StreamingAssets.
        WWW www=new WWW(Application.streamingAssetsPath+"/"+ "Video_Info.json");

        yield return www;



        classData=JsonConvert.DeserializeObject<ClassData>(www.text);
        // GroupCtrl.initialization reads MqttHelper.instance.classData, so the copy must be in
        // place before Startinitialization is called.
        MqttHelper.instance.classData=classData;


        yield return classData;



        GroupCtrl.instance.Startinitialization();


        
        yield return new WaitForSeconds(0.1f);
    }

    public void TestJsonLoad()
    {
        // Runs the same local-file load and rebuild without making a web request.
        StartCoroutine(Deserializejson("a"));
    }
    #endregion







    #endregion

}
