/*
 * Spawns a meteor over a random catalogued star on a countdown and keeps the spawned meteors in a
 * list, which each meteor leaves when it dies. The countdown is reset to 2 and a meteor spawns
 * once it drops below 1, so after the first spawn a new meteor appears about once per second.
 */
using System.Collections.Generic;
using BelmeZa;
using Skydome;
using UnityEngine;

public class ShootingStarManager : MonoSingleton<ShootingStarManager>
{
    [SerializeField]
    private RData meteorPrefab;

    [SerializeField]
    public float frequency = 2;

    private readonly List<Meteor> meteors = new List<Meteor>();

    public void ClearMeteor(Meteor aMeteor)
    {
        meteors.Remove(aMeteor);
    }

    protected override void Init()
    {
    }

    private void Update()
    {
        if (frequency >= 1)
        {
            frequency -= Time.deltaTime;
        }
        else
        {
            Vector3 randomStarPosition = StarCatalog.Instance.GetRandomStar().Position;
            var meteor = ((GameObject)Instantiate(meteorPrefab.target)).GetComponent<Meteor>();
            meteor.Initialize(randomStarPosition);
            meteor.transform.parent = transform;
            meteors.Add(meteor);
            ResetFrequence();
        }
    }

    private void ResetFrequence()
    {
        frequency = 2f;
    }
}
