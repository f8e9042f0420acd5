/*
 * Holds an inspector-set array of building prototypes and has no behaviour.
 */
using UnityEngine;

public class BuildingsProviderScript : MonoBehaviour
{
    public GameObject[] BuildingPrototypes;
}
