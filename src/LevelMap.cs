/*
 * Component on a level map that holds its PeoplePrefabLoader.
 */
using UnityEngine;

public class LevelMap : MonoBehaviour
{
    public PeoplePrefabLoader peoplePrefabLoader;
}
