using UnityEngine;

/// <summary>The passenger prefabs a level's stops are filled from.</summary>
public class PeoplePrefabLoader : MonoBehaviour
{
    public DancePeople[] peoples;
}
