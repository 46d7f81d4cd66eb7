/*
 * Declares a Device class whose constructor and one static method have empty bodies.
 */
using UnityEngine;


using System.Xml.Serialization;



public class Device

{
    public Device()
    {
    }
    public static void launchAppReview()
    {

    }
    };
