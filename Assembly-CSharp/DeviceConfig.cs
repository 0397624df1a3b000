/*
 * Holds per-device screen settings read from a deviceConfig XML document, plus wide-root switches
 * that apply to all devices. FindByDeviceModel walks the device definitions in order and returns
 * the first one whose model list matches, or defaultDeviceDef when none does. The loaded config is
 * kept in the static instance, and Initialized reports whether it has been assigned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using TORRIFEN.Extensions;

[XmlRoot( "deviceConfig" )]
public class DeviceConfig
{
    [XmlAttribute( "forceWideRootEnabled" )]
    public bool forceWideRootEnabled;

    [XmlAttribute( "forceWideRootMinAspectRatio" )]
    public float forceWideRootMinAspectRatio;

    [XmlAttribute( "forceWideRootMinScreenWidth" )]
    public int forceWideRootMinScreenWidth;

    [XmlElement( "defaultDeviceDef" )]
    public DeviceDef defaultDeviceDef;

    [XmlArray( "deviceDefs" ), XmlArrayItem( "deviceDef" )]
    public List<DeviceDef> deviceDefs = new List<DeviceDef>();
    
    //============================================= 
    public class DeviceDef
    {
        [XmlAttribute( "name" )]
        public string name;

        [XmlElement( "resolution" )]
        public ScreenResolution screenResolution;

        [XmlElement( "margins" )]
        public ScreenOffsets margins;

        [XmlElement( "safearea" )]
        public ScreenOffsets safearea;

        /// <summary>
        /// Static or Relative, as named in ScreenOffsetsOrientation; XmlSerializer reads the member
        /// name.
        /// </summary>
        [XmlAttribute( "safeareaOrientation" )]
        public ScreenOffsetsOrientation safeareaOrientation;
        
        /// <summary>
        /// Entries act as substrings of device model names rather than full names.
        /// </summary>
        [XmlArray( "deviceModels" ), XmlArrayItem( "deviceModel" )]
        public List<string> deviceModels;

        [XmlAttribute("forceWideUIRoot")]
        public bool forceWideUIRoot;

        public bool IncludesDeviceModel( string deviceModel ) {
            // Matches when the given model contains any listed entry, ignoring case, so an entry
            // 'abc' matches both 'ABC-2' and 'xabc'.
            foreach ( var tieModel in deviceModels ) {
                if ( deviceModel.Contains( tieModel, StringComparison.OrdinalIgnoreCase ) ) {
                    return true;
                }
            }
            return false;
        }
    }

    //============================================= 
    public enum ScreenOffsetsOrientation
    {
        Static, Relative
    }

    //============================================= 
    public class ScreenResolution
    {
        [XmlAttribute( "width" )]
        public int width;

        [XmlAttribute( "height" )]
        public int height;
    }

    //============================================= 
    public class ScreenOffsets
    {
        [XmlAttribute( "left" )]
        public int left;

        [XmlAttribute( "right" )]
        public int right;

        [XmlAttribute( "top" )]
        public int top;

        [XmlAttribute( "bottom" )]
        public int bottom;
    }

    //============================================= 
    public static DeviceConfig instance;

    public static bool Initialized {
        get {
            return instance != null;
        }
    }

    public DeviceDef FindByDeviceModel( string deviceModel ) {
        // Order matters: a short entry in an earlier definition can capture models meant for a
        // later, more specific one.
        foreach ( var device in deviceDefs ) {
            if ( device.IncludesDeviceModel( deviceModel ) ) {
                return device;
            }
        }
        // Also returned when deviceDefs is empty.
        return defaultDeviceDef;
    }
    
}
