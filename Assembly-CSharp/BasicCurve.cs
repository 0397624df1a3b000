/*
 * Maps an input through a piecewise-linear curve of XML-read points, holding the first point's y
 * below its x and the last point's y beyond its x.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

public class BasicCurve : ICurve 
{
    [XmlArray( "points" ), XmlArrayItem( "point" )]
    public List<Point> points;

    // NOTE: Takes in a 0..1 and returns 0..1
    public float Evaluate( float input ) {
        if ( points == null || points.Count == 0 ) {
            return 0f;
        }

        if ( input <= points[0].x ) {
            return points[0].y;
        }
        if ( input > points.Last().x ) {
            return points.Last().y;
        }

        // Stops at the first segment whose x span holds the input, then blends its two y values;
        // e.g. points (0.2,0.4),(0.6,0.8) and input 0.5 give t=0.75 and 0.25*0.4+0.75*0.8=0.7.
        int i;
        for ( i = 0 ; i < points.Count ; ++i ) {
            if ( input >= points[i].x && input <= points[( i + 1 )].x ) {
                break;
            }
        }
        float t = ( input - points[i].x ) / ( points[( i + 1 )].x - points[i].x );
        return ( 1f - t ) * points[i].y + t * points[( i + 1 )].y;
    }

    public class Point{
        [XmlAttribute( "x" )]
        public float x;
        [XmlAttribute( "y" )]
        public float y;
    }
}
