/*
 * Lazily loads one shared swing device meter configuration, holding a power curve, from an XML
 * text resource, and defines an immutable value pairing a session id with its swing device type.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using TORRIFEN;

[XmlRoot("swingDeviceMeterConfig")]
public class SwingDeviceMeterConfig 
{
    private static SwingDeviceMeterConfig _instance;
    [XmlElement("powerCurve")]
    public BasicCurve powerCurve;

    public static SwingDeviceMeterConfig instance
    {
        get
        {
            // Only a non-null cache short-circuits, so if parsing yields null the next read loads
            // and parses the resource again.
            if (_instance != null)
                return _instance;

            var swingDeviceMeterConfig = (TextAsset)TORRIFENResources.Load("Config/swingDeviceMeterConfig", typeof(TextAsset));

            _instance = XmlHelper.ParseXml<SwingDeviceMeterConfig>(swingDeviceMeterConfig.text);

            return _instance;
        }
    }
}

namespace TORRIFEN
{
    public struct SwingDeviceSession
    {
        public readonly Guid Id;
        public readonly SwingDeviceType SwingDeviceType;
    
        public SwingDeviceSession(Guid id, SwingDeviceType swingDeviceType)
        {
            Id = id;
            SwingDeviceType = swingDeviceType;
        }
    }
}
