/*
 * Explosive barrel. On its first boomerang hit it hides the mesh, enables two blast triggers (a
 * sphere sized by _explosionRadius and a box used by enemies), plays the particle effect and its
 * sound, and deactivates the whole object five seconds later. The enableAudio flag ensures the
 * explosion fires only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionBarrel : MonoBehaviour
{
    public SphereCollider _explosion;
    public BoxCollider _explosionForEnemies;
    private MeshRenderer _meshRenderer;
    [SerializeField]
    private float _explosionRadius;
    public ParticleSystem _explosionFX;
    private bool enableAudio = true;
    private AudioClip _audio;

    public float RadiusOfExplosion
    {
        get { return _explosionRadius; }
    }

    /// <summary>
    /// Editor-time clamp: a negative radius is replaced by 0.125 before Awake copies it to the
    /// sphere.
    /// </summary>
    private void OnValidate()
    {
        if (_explosionRadius < 0)
        {
            _explosionRadius = 0.125f;
        }
    }

    /// <summary>
    /// Both blast triggers start disabled so nothing reacts to the barrel until it is hit.
    /// </summary>
    private void Awake()
    {
        _explosion.radius = _explosionRadius;
        _explosion.enabled = false;
        _explosionForEnemies.enabled = false;
    }
    void Start()
    {
        _explosionFX.Stop();
        _meshRenderer = GetComponent<MeshRenderer>();
        _audio = GetComponent<AudioSource>().clip;
    }

    private void OnTriggerEnter(Collider other)
    {
                if (other.gameObject.tag == "Boomerang" && enableAudio == true)
        {
                        _meshRenderer.enabled = false;
            _explosion.enabled = true;
            _explosionForEnemies.enabled = true;
            _explosionFX.Play();
            enableAudio = false;
            // PlayClipAtPoint plays on a temporary source of its own, so the sound does not depend
            // on this object staying active.
            AudioSource.PlayClipAtPoint(_audio, gameObject.transform.position);

             StartCoroutine(HideObject());
        }
        
    }

     /// <summary>
     /// The five-second delay keeps the blast colliders and particles in place before the barrel is
     /// switched off.
     /// </summary>
     IEnumerator HideObject()
    {
        yield return new WaitForSeconds(5);
        gameObject.SetActive(false);
    }
}
