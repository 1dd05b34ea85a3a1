/*
 * Empty component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortraitManager : MonoBehaviour {
}
