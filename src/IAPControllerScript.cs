using UnityEngine;

/// <summary>
/// In-app purchase service, added by ConfigCommonScript.
/// </summary>
public class IAPControllerScript : MonoBehaviour
{
}
