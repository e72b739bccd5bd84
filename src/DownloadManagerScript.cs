using UnityEngine;

/// <summary>
/// Download service, added by ConfigCommonScript.
/// </summary>
public class DownloadManagerScript : MonoBehaviour
{
}
