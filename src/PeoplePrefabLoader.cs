/*
 * Returns a random dancer prefab; the int form of Random.Range excludes Count, so every list index
 * is reachable.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeoplePrefabLoader : MonoBehaviour
{
    public List<DancePeople> peoplePrefabs = new List<DancePeople>();

    public DancePeople RandomDancePeoplePrefab()
    {
        return peoplePrefabs[Random.Range(0, peoplePrefabs.Count)];
    }
}
