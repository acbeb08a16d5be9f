using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A stop's spots: the free boarding spots, each taken out when a passenger is placed on it, and
/// the spots where riders walk to when they get off.
/// </summary>
public class PeoplePositions : MonoBehaviour
{
    public List<Transform> emptyGetInPosition = new List<Transform>();
    public List<Transform> getOffPosition = new List<Transform>();

    public Transform RandomGetInPosition()
    {
        Transform position = emptyGetInPosition[Random.Range(0, emptyGetInPosition.Count)];
        emptyGetInPosition.Remove(position);
        return position;
    }

    public Transform RandomGetOffPosition()
    {
        return getOffPosition[Random.Range(0, getOffPosition.Count)];
    }
}
