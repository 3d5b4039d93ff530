/*
 * Serializable class holding a list of BirimSoruModel entries in its single Sorular field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class SoruListesi
{
    public List<BirimSoruModel> Sorular;

    
}
