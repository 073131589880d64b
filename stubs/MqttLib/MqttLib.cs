// Replacement for MqttLib on MQTTnet, not its code: Connect connects before it returns and then raises
// Connected; PublishArrived is raised, on MQTTnet's thread, for each message on a subscribed topic.
using System;
using System.Buffers;
using System.Text;
using MQTTnet;
using MQTTnet.Protocol;

namespace MqttLib
{
    public enum QoS
    {
        AtMostOnce,
        AtLeastOnce,
        ExactlyOnce
    }

    public delegate void ConnectionDelegate(object sender, EventArgs e);

    public delegate bool PublishArrivedDelegate(object sender, PublishArrivedArgs e);

    public class MqttPayload
    {
        internal readonly byte[] data;

        public MqttPayload(byte[] data)
        {
            this.data=data;
        }

        public static explicit operator string(MqttPayload payload)
        {
            return Encoding.UTF8.GetString(payload.data);
        }

        public static explicit operator MqttPayload(string text)
        {
            return new MqttPayload(Encoding.UTF8.GetBytes(text));
        }
    }

    public class PublishArrivedArgs : EventArgs
    {
        public string Topic { get; }
        public MqttPayload Payload { get; }

        public PublishArrivedArgs(string topic, MqttPayload payload)
        {
            Topic=topic;
            Payload=payload;
        }
    }

    public interface IMqtt
    {
        event ConnectionDelegate Connected;
        event ConnectionDelegate ConnectionLost;
        event PublishArrivedDelegate PublishArrived;
        bool IsConnected { get; }
        void Connect(bool cleanStart);
        void Subscribe(string topic, QoS qos);
        void Publish(string topic, MqttPayload payload, QoS qos, bool retained);
        void Disconnect();
    }

    public static class MqttClientFactory
    {
        // connString is "tcp://host:port"
        public static IMqtt CreateClient(string connString, string clientId, string username, string password, object persistence)
        {
            return new Client(new Uri(connString), clientId, username, password);
        }

        class Client : IMqtt
        {
            readonly IMqttClient client=new MQTTnet.MqttClientFactory().CreateMqttClient();
            readonly MqttClientOptionsBuilder options;

            public event ConnectionDelegate Connected;
            public event ConnectionDelegate ConnectionLost;
            public event PublishArrivedDelegate PublishArrived;

            public Client(Uri server, string clientId, string username, string password)
            {
                options=new MqttClientOptionsBuilder().WithTcpServer(server.Host, server.Port).WithClientId(clientId).WithCredentials(username, password);
                client.ApplicationMessageReceivedAsync+=e =>
                {
                    PublishArrived?.Invoke(this, new PublishArrivedArgs(e.ApplicationMessage.Topic, new MqttPayload(e.ApplicationMessage.Payload.ToArray())));
                    return System.Threading.Tasks.Task.CompletedTask;
                };
                client.DisconnectedAsync+=e =>
                {
                    if(e.ClientWasConnected)
                    {
                        ConnectionLost?.Invoke(this, EventArgs.Empty);
                    }
                    return System.Threading.Tasks.Task.CompletedTask;
                };
            }

            public bool IsConnected => client.IsConnected;

            public void Connect(bool cleanStart)
            {
                client.ConnectAsync(options.WithCleanSession(cleanStart).Build()).GetAwaiter().GetResult();
                Connected?.Invoke(this, EventArgs.Empty);
            }

            public void Subscribe(string topic, QoS qos)
            {
                client.SubscribeAsync(new MqttClientSubscribeOptionsBuilder().WithTopicFilter(topic, (MqttQualityOfServiceLevel) qos).Build()).GetAwaiter().GetResult();
            }

            public void Publish(string topic, MqttPayload payload, QoS qos, bool retained)
            {
                var message=new MqttApplicationMessageBuilder().WithTopic(topic).WithPayload(payload.data).WithQualityOfServiceLevel((MqttQualityOfServiceLevel) qos).WithRetainFlag(retained).Build();
                client.PublishAsync(message).GetAwaiter().GetResult();
            }

            public void Disconnect()
            {
                client.DisconnectAsync().GetAwaiter().GetResult();
            }
        }
    }
}
