/*
 * A component holding one public string field, terrainid, on a GameObject.
 */
using UnityEngine;

public class EasyRoads3DTerrainID : MonoBehaviour
{
    public string terrainid;
}
