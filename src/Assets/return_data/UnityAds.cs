/*
 * An empty MonoBehaviour that only imports the Advertisements namespace.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
}
