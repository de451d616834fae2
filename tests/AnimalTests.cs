/*
 * Builds lone Animal objects inside Engine.Build to check several behaviours. Abilities are looked
 * up by type. Size is taken from child renderers when it is zero. The map mark tracks the animal's
 * x and z and is destroyed with it. Health stays inactive while any delayed deactivator object
 * still exists. MakeAnimal runs 0.1 seconds of frames after building, before it returns, so the
 * checks see the animal after its first updates.
 */
using UnityEngine;
using Xunit;

public class AnimalTests : EngineTest
{
    private static Animal MakeAnimal(Animal.Side side, params System.Type[] abilities)
    {
        Animal animal = null;
        Engine.Build(() =>
        {
            GameObject go = new GameObject("Animal", typeof(Animal));
            animal = go.GetComponent<Animal>();
            animal.size = 1f;
            animal.side = side;
            foreach (System.Type t in abilities)
            {
                go.AddComponent(t);
            }
        });
        Frames(0.1f);
        return animal;
    }

    [Fact]
    public void AbilitiesAreFoundByExactAndBaseType()
    {
        Animal animal = MakeAnimal(Animal.Side.Ally, typeof(WallMoveAbility), typeof(Health));
        // Asking by exact Type finds nothing because the only move ability is the WallMoveAbility
        // subclass, while the generic GetAbility also matches subclasses.
        Assert.Null(animal.GetAbility(typeof(MoveAbility)));
        Assert.IsType<WallMoveAbility>(animal.GetAbility<MoveAbility>());
        Assert.Same(animal.GetAbility<Health>(), animal.GetAbility(typeof(Health)));
        Assert.Null(animal.GetAbility<Endurance>());
    }

    [Fact]
    public void SizeComesFromTheRenderersWhenZero()
    {
        Animal animal = null;
        Engine.Build(() =>
        {
            GameObject go = new GameObject("Animal");
            go.AddComponent<Animator>().transform.localScale = new Vector3(2f, 2f, 2f);
            GameObject body = new GameObject("Body");
            body.transform.SetParent(go.transform, false);
            body.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(1f, 2f, 0.5f));
            animal = go.AddComponent<Animal>();
        });
        // Size was left at zero, so it comes from the 1×2×0.5 renderer box under a root scaled by
        // 2. The expected result is 2.
        Assert.Equal(2f, animal.size, 4);
    }

    [Fact]
    public void MapMarkFollowsTheAnimalAndGoesWithIt()
    {
        Animal animal = MakeAnimal(Animal.Side.Ally);
        animal.mapMark = new GameObject("Mark");
        animal.mapMark.transform.position = new Vector3(0f, 50f, 0f);
        animal.transform.position = new Vector3(3f, 1f, 4f);
        Frames(1f / 30f);
        // The mark takes the animal's x of 3 and z of 4 but keeps its own height of 50.
        Assert.Equal(new Vector3(3f, 50f, 4f), animal.mapMark.transform.position);
        GameObject mark = animal.mapMark;
        Object.Destroy(animal.gameObject);
        Frames(1f / 30f);
        // Uses == rather than Assert.Null so that the object's own equality operator decides
        // whether the destroyed mark counts as null.
        Assert.True(mark == null);
    }

    [Fact]
    public void DeactivatedHealthTakesOnlyForcedDamageUntilTheLastDeactivatorGoes()
    {
        Health health = null;
        GameObject first = null, second = null;
        Engine.Build(() =>
        {
            GameObject go = new GameObject("Animal", typeof(Animal));
            go.GetComponent<Animal>().size = 1f;
            health = go.AddComponent<Health>();
            first = new GameObject("Poison", typeof(AbilityDelayedDeactivator));
            second = new GameObject("Stun", typeof(AbilityDelayedDeactivator));
            first.GetComponent<AbilityDelayedDeactivator>().parent = health;
            second.GetComponent<AbilityDelayedDeactivator>().parent = health;
            health.deactivators.Add(first);
            health.deactivators.Add(second);
        });
        Frames(0.1f);
        Assert.False(health.active);
        // While inactive, ordinary damage of 30 leaves Health at 100, but the same damage with the
        // forced flag set takes it to 70.
        health.ApplyDamage(30f, false);
        Assert.Equal(100f, health.Value);
        health.ApplyDamage(30f, true);
        Assert.Equal(70f, health.Value);
        Object.Destroy(first);
        Frames(0.1f);
        // One deactivator is still alive, so Health stays inactive until the second one is
        // destroyed.
        Assert.False(health.active);
        Object.Destroy(second);
        Frames(0.1f);
        Assert.True(health.active);
        health.ApplyDamage(500f, false);
        // Damage of 500 against 70 ends at 0, not at a negative value.
        Assert.Equal(0f, health.Value);
    }
}
