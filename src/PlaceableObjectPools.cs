/*
 * Keeps four pools of prebuilt objects: coins, static enemies, dynamic enemies and cone enemies.
 * Awake fills them from the prefabs and the configured counts. Getters take the first stored
 * object, activate it and return it, or return null when the pool is empty; setters deactivate an
 * object and append it. Activation runs the object's OnEnable, which resets its state before the
 * caller places it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaceableObjectPools : MonoBehaviour
{
    [Space(15f)]
    public Coin coinPrefab;
    /// <summary>
    /// Number of copies made in Awake; nothing here makes more later, so once all are handed out
    /// the getter returns null.
    /// </summary>
    public int totalCoins;
    public List<Coin> coins;

    [Space(15f)]
    public StaticEnemy staticEnemyPrefab;
    public int totalStaticEnemies;
    public List<StaticEnemy> staticEnemies;

    [Space(15f)]
    public DynamicEnemy dynamicEnemyPrefab;
    public int totalDynamicEnemies;
    public List<DynamicEnemy> dynamicEnemies;

    [Space(15f)]
    public ConeStaticEnemy coneEnemyPrefab;
    public int totalConeEnemies;
    public List<ConeStaticEnemy> coneEnemies;

    void Awake()
    {
        GeneratePool(coinPrefab, totalCoins, coins);
        GeneratePool(staticEnemyPrefab, totalStaticEnemies, staticEnemies);
        GeneratePool(dynamicEnemyPrefab, totalDynamicEnemies, dynamicEnemies);
        GeneratePool(coneEnemyPrefab, totalConeEnemies, coneEnemies);
    }

    private void GeneratePool<TIn>(TIn prefab, int totalObjects, List<TIn> destinyList) where TIn : Component
    {
        // Each copy is spawned at (1000, 1000, 1000) with the prefab's rotation and deactivated
        // straight away.
        Vector3 initVector = new Vector3(1000f , 1000f, 1000f);
        for (int i = 0; i < totalObjects; i++)
        {
            TIn enemyCopy = Instantiate(prefab, initVector, prefab.transform.rotation);

            destinyList.Add(enemyCopy);
            enemyCopy.gameObject.SetActive(false);
        }
    }

    public Coin GetCoin()
    {
        // Takes from the front and activates before returning, so OnEnable has already run when
        // the caller receives it.
        if (coins.Count > 0)
        {
            var x = coins[0];
            coins.RemoveAt(0);
            x.gameObject.SetActive(true);
            return x;
        }

        return null;
    }

    public void SetCoin(Coin c)
    {
        // Appends without checking whether the coin is already stored, so returning the same coin
        // twice lists it twice.
        c.gameObject.SetActive(false);
        coins.Add(c);
    }

    public StaticEnemy GetStaticEnemy()
    {
        if (staticEnemies.Count > 0)
        {
            var x = staticEnemies[0];
            staticEnemies.RemoveAt(0);
            x.gameObject.SetActive(true);
            return x;
        }

        return null;
    }

    public void SetStaticEnemy(StaticEnemy e)
    {
        e.gameObject.SetActive(false);
        staticEnemies.Add(e);
    }

    public ConeStaticEnemy GetConeStaticEnemy()
    {
        if(coneEnemies.Count > 0)
        {
            var x = coneEnemies[0];
            coneEnemies.RemoveAt(0);
            x.gameObject.SetActive(true);
            return x;
        }

        return null;
    }

    public void SetConeStaticEnemy(ConeStaticEnemy e)
    {
        e.gameObject.SetActive(false);
        coneEnemies.Add(e);
    }

    public DynamicEnemy GetDynamicEnemy()
    {
        if (dynamicEnemies.Count > 0)
        {
            var x = dynamicEnemies[0];
            dynamicEnemies.RemoveAt(0);
            x.gameObject.SetActive(true);
            return x;
        }

        return null;
    }

    public void SetDynamicEnemy(DynamicEnemy e)
    {
        e.gameObject.SetActive(false);
        dynamicEnemies.Add(e);
    }   
}
