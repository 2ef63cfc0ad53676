/*
 * Holds one shared static string, checkText; Start and Update are empty.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;

public class return_data : MonoBehaviour
{
    public static string checkText;
    void Start()
    {
    }

    void Update()
    {

    }

}
