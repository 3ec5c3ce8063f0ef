using UnityEngine;
using MelsaVo;
using MelsaVo.Conditions;
using MelsaVo.Maker;
using UnityEngine.UI;
using System;
using System.Globalization;

public class WorkshopController : MonoBehaviour
{
    

    // Start is called before the first frame update
    void Start()
    {
        Affect a = new Affect();
        // Parsed with Russian culture rules. DateTime.Parse throws FormatException when the string
        // doesn't fit that format.
        DateTime.Parse(a.LifeTimeInString, CultureInfo.CreateSpecificCulture("ru-RU"));
        JsonUtility.ToJson(a);
    }
}
