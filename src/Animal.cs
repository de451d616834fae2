/*
 * Base component for a creature that owns the Ability components found in its children. Awake
 * builds a type-keyed lookup from that list, fetches the animator, audio source and rigidbody, and
 * estimates size from renderer bounds if it was left at 0. GetAbility<T> checks the lookup first,
 * then scans the list for an ability castable to T and caches the hit under T, so a subclass
 * ability can be found by its base type. Update keeps an optional map marker following the
 * creature, and OnDestroy destroys that marker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Animal : MonoBehaviour
{
    public enum Side
    {
        Ally,
        Neutral,
        Enemie
    }

    public Animal.Side side;

    public float size;

    protected Dictionary<Type, Ability> abilitiesDictionary;

    [HideInInspector]
    public List<Ability> abilities;

    public AudioSource audioSource;

    public Animator animator;

    public GameObject mapMark;

    [HideInInspector]
    public Rigidbody rb;

    private void OnValidate()
    {
        // Also runs in the editor when inspector values change, linking each child ability back to
        // this animal.
        this.abilities = new List<Ability>(base.GetComponentsInChildren<Ability>());
        foreach (Ability ability in this.abilities)
        {
            ability.animal = this;
        }
    }

    protected void Awake()
    {
        if (this.abilities == null)
        {
            // Builds the list at runtime when the editor never filled it.
            this.OnValidate();
        }
        this.abilitiesDictionary = new Dictionary<Type, Ability>();
        foreach (Ability ability in this.abilities)
        {
            // Only the first ability of each exact type is keyed; later duplicates stay reachable
            // only through the list.
            if (!this.abilitiesDictionary.ContainsKey(ability.GetType()))
            {
                this.abilitiesDictionary.Add(ability.GetType(), ability);
            }
        }
        this.animator = base.GetComponentInChildren<Animator>();
        if (this.audioSource == null)
        {
            this.audioSource = base.GetComponentInChildren<AudioSource>();
        }
        this.rb = base.GetComponent<Rigidbody>();
        Renderer[] renderers = base.GetComponentsInChildren<Renderer>();
        // Example: one renderer with bounds 1×2×1 and scale (1,1,1) adds 2; with the animator
        // scaled 0.5, size becomes 1. An Animator must be in the children whenever size starts at
        // 0.
        if (this.size == 0f)
        {
            foreach (Renderer renderer in renderers)
            {
                Vector3 size = renderer.bounds.size;
                Vector3 localScale = renderer.transform.localScale;
                float meanScale = (localScale.x + localScale.y + localScale.z) / 3f;
                this.size += size.x * size.y * size.z * meanScale;
            }
            this.size *= this.animator.transform.localScale.x;
        }
    }

    public Ability GetAbility(Type type)
    {
        Ability result;
        // Exact-type lookup only, with no scan, so a base type that GetAbility<T> has not cached
        // yet returns null.
        if (this.abilitiesDictionary.TryGetValue(type, out result))
        {
            return result;
        }
        return null;
    }

    public T GetAbility<T>() where T : Ability
    {
        Ability cached;
        if (this.abilitiesDictionary.TryGetValue(typeof(T), out cached))
        {
            return cached as T;
        }
        // Casts that fail throw and are swallowed by the empty catch, so non-matching abilities
        // are skipped; null is returned if none matches.
        foreach (Ability ability in this.abilities)
        {
            try
            {
                T match = (T)ability;
                if ((UnityEngine.Object)match != null)
                {
                    this.abilitiesDictionary.Add(typeof(T), match);
                    return match;
                }
            }
            catch (Exception)
            {
            }
        }
        return null;
    }

    protected virtual void Update()
    {
        if (this.mapMark != null)
        {
            this.mapMark.transform.position = base.transform.position.XZ(this.mapMark.transform.position);
            this.mapMark.transform.rotation = base.transform.rotation;
        }
    }

    protected virtual void OnDestroy()
    {
        UnityEngine.Object.Destroy(this.mapMark);
    }
}
