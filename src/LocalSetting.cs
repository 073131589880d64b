/*
 * Keeps the app's local settings in an XML file under Application.dataPath and exposes them
 * through a Default instance that is loaded on first use. The first read of Default loads the
 * file, writing one with the field defaults if none exists; in the Editor the loaded settings are
 * written back, so newly added fields appear in the file. MqttHelper reads MqttServer from it and
 * WebServiceManager reads WebServiceUrl.
 */
using UnityEngine;

using System;

using System.IO;

using System.Xml;

using System.Xml.Serialization;

using System.Security.Cryptography;




[System.Serializable]

[XmlRoot("LocalSetting")]

public class LocalSetting

{

    [Serializable]

    public class Rectangle

    {

        public int X;

        public int Y;

        public int Width;

        public int Height;



        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create a Rectangle while
        /// reading the file.
        /// </summary>
        public Rectangle()

        {

        }



        public Rectangle(int x, int y, int width, int height)

        {

            X=x;

            Y=y;

            Width=width;

            Height=height;

        }

    }

    public Rectangle WindowRectangle=new Rectangle(0, 0, 3437, 1080);
    public Vector2 MainButtonSize=new Vector2(265, 85.7f);
    public Vector2 MainButtonSize_One=new Vector2(370, 115);
    public float DragRange_One=10;
    public float DragRange_Three=10;
    public string MqttServer="tcp://203.0.113.10:1883";
    public string WebServiceUrl="http://203.0.113.20:8288/dice/newstart";

    const string XML_PATH="localSetting.xml";

    static string xmlPath;

    private static LocalSetting _defaultInstance;

    public static LocalSetting Default

    {

        get

        {

            if(_defaultInstance==null)

            {

                _defaultInstance=Load();

            }

            return _defaultInstance;

        }

    }



    public void Save()

    {

        XmlSerializer xmlSerializer=new XmlSerializer(typeof(LocalSetting));

        // FileMode.Create truncates any existing file, so Save always writes out the complete
        // settings.
        using (FileStream stream=new FileStream(Path.Combine(Application.dataPath, XML_PATH), FileMode.Create))

        {

            xmlSerializer.Serialize(stream, this);

        }

    }



    static LocalSetting Load()

    {

        LocalSetting settings=null;

        string path=Path.Combine(Application.dataPath, XML_PATH);

        if(!File.Exists(path))

        {

            new LocalSetting().Save();

        }

        var fs=new FileStream(path, FileMode.Open);

        // Fields missing from the file keep their initializer values, because the serializer
        // constructs the object first and then fills in only the elements present. DTD processing
        // is prohibited and no resolver is set for the reader.
        settings=new XmlSerializer(typeof(LocalSetting)).Deserialize(XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing=DtdProcessing.Prohibit, XmlResolver=null })) as LocalSetting;

        fs.Close();



        if(Application.isEditor)

        {

            settings.Save();

        }



        return settings;

    }

}
