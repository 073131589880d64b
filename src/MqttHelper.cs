/*
 * Connects to the MQTT broker named in LocalSetting, subscribes to an open topic and a control
 * topic whenever it connects, and turns their messages into GroupCtrl calls. The publish handler
 * only stores the payload and sets a flag, and Update does the work on the main thread. Open
 * payloads become classData and start GroupCtrl.Startinitialization, while control payloads switch
 * to the one mode (mode 0) or the three mode (mode 1). Update also reconnects whenever the client
 * is disconnected, and the 1, 2 and 3 keys trigger the same mode switches and the rebuild by hand.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using MqttLib;

using Newtonsoft.Json;



public class MqttHelper : MonoBehaviour

{

    string openTopic="braranor/wall/class/open";

    string controlTopic="braranor/wall/class/control";

    public static MqttHelper instance;





    private IMqtt _client;

    /// <summary>
    /// Set in the publish handler and cleared in Update once the matching payload has been handled.
    /// </summary>
    bool isInvoke=false;
    bool isInvoke_Mode=false;

    string data;

    string data_Mode;

    public bool FirstLoadDone=false;

    void Start()
    {
        instance=this;

        _client=MqttClientFactory.CreateClient(LocalSetting.Default.MqttServer, Guid.NewGuid().ToString(), "devicemgr", "<MQTT_PASSWORD>", null);

        _client.Connected+=_client_Connected;

        _client.ConnectionLost+=_client_ConnectionLost;

        _client.PublishArrived+=_client_PublishArrived;



        Debug.Log("Client connecting\n");

        // Just connect, only wait connection succeed, or fail. No subscription or publish here

        _client.Connect(true);

    }



    void OnDisable()
    {
        Stop();
    }



    void OnApplicationQuit()
    {
        Stop();
    }

    void Update()
    {
        // Mode switches from keys or messages are skipped while GroupCtrl.JsonLoading is true. Key
        // 3 is not gated here, but initialization itself ignores calls during a rebuild.
        if(Input.GetKeyDown(KeyCode.Alpha1)&&!GroupCtrl.instance.JsonLoading)
        {
            GroupCtrl.instance.ChangeMod_One();

            Debug.Log("0");
        }

        if(Input.GetKeyDown(KeyCode.Alpha2)&&!GroupCtrl.instance.JsonLoading)
        {
            GroupCtrl.instance.ChangeMod();

            Debug.Log("1");
        }

        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            GroupCtrl.instance.Startinitialization();

            Debug.Log("3");

        }



        // Connect is retried on every frame while the client is disconnected.
        if(!_client.IsConnected)

        {

            _client.Connect(true);

        }

        if(isInvoke_Mode)
        {
            // A mode other than 0 or 1 is only logged. A switch skipped during a rebuild is not
            // retried, because the flag is cleared either way.
            modeInfo=JsonConvert.DeserializeObject<Mode_Info>(data_Mode);

            if(modeInfo.mode==0)
            {
                if(!GroupCtrl.instance.JsonLoading)
                {
                    GroupCtrl.instance.ChangeMod_One();

                    Debug.Log("0");
                }
            }
            else if(modeInfo.mode==1)
            {
                if(!GroupCtrl.instance.JsonLoading)
                {
                    GroupCtrl.instance.ChangeMod();

                    Debug.Log("1");
                }
            }

            

            Debug.Log(data_Mode);

            isInvoke_Mode=false;
        }



        if(isInvoke)
        {
            StartCoroutine(Deserializejson(data));

            Debug.Log(data);

            isInvoke=false;

        }



    }

    private bool _client_PublishArrived(object sender, PublishArrivedArgs e)
    {
        // While an open payload is still waiting for Update, messages on both topics are dropped;
        // a pending control message does not block later ones.
        if(!isInvoke)
        {
            if(e.Topic==openTopic)
            {
                data=(string) e.Payload;

                isInvoke=true;
            }

            if(e.Topic==controlTopic)
            {
                data_Mode=(string) e.Payload;
                isInvoke_Mode=true;
            }
        }



        return true;
    }

    private void _client_ConnectionLost(object sender, EventArgs e)
    {
    }



    private void _client_Connected(object sender, EventArgs e)
    {

        Debug.Log("Client connected\n");



        // Both subscriptions are made on every connection and reconnection, at the at-most-once
        // QoS level.
        _client.Subscribe(openTopic, QoS.AtMostOnce);

        _client.Subscribe(controlTopic, QoS.AtMostOnce);

    }



    private void Stop()
    {
        if(_client.IsConnected)

        {

            Debug.Log("Client disconnecting\n");

            _client.Disconnect();

            Debug.Log("Client disconnected\n");

        }

    }

    public void Publish(string topic, string msg)
    {
        // When the client is not connected, the message is dropped without notice.
        if(_client.IsConnected)

        {

            _client.Publish(topic, (MqttPayload) msg, QoS.AtMostOnce, false);



        }
    }

    public ClassData classData;
    public Mode_Info modeInfo;

    IEnumerator Deserializejson(string JsonValue)
    {
        // classData is replaced before GroupCtrl is told to rebuild, because
        // GroupCtrl.initialization reads it from MqttHelper.instance.
        classData=JsonConvert.DeserializeObject<ClassData>(JsonValue);

        yield return new WaitForSeconds(0.1f);



        GroupCtrl.instance.Startinitialization();
    }

    IEnumerator Deserializejson_Mode(string JsonValue)
    {
        modeInfo=JsonConvert.DeserializeObject<Mode_Info>(JsonValue);

        yield return new WaitForSeconds(0.1f);
    }

}
