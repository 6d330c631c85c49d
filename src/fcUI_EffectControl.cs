/*
 * Hosts one UI particle effect at a time under an EffectGroup child that Awake creates.
 * CreateEffect destroys the previous effect, instantiates the named prefab into the group and can
 * move the whole group under another parent. It then puts the group on the UI layer and attaches a
 * fcUI_ParticleSystemControl with the given scale rate to each particle system in the group.
 * EffectDestroy and SetPlayOnAwake act on the current effect.
 */
using UnityEngine;

public class fcUI_EffectControl : MonoBehaviour
{
    #region variable
    private GameObject _goEffectGroup = null;
    public GameObject goEffectGroup
    {
        get
        {
            return _goEffectGroup;
        }
    }

    private GameObject _goEffect = null;
    public GameObject goEffect
    {
        get
        {
            return _goEffect;
        }
    }

    private ParticleSystem _particle = null;
    public ParticleSystem particle
    {
        get
        {
            return _particle;
        }
    }
    #endregion variable

    #region system
    // Use this for initialization
    void Awake()
    {
        _InitializeObject();
    }

    private void _InitializeObject()
    {
        // Effect group.
        if(_goEffectGroup == null)
        {
            _goEffectGroup = new GameObject("EffectGroup");
            fcUIUtil.ChangeParent(_goEffectGroup, gameObject);
            // Zero position and unit scale make effect positions read as offsets from this object.
            _goEffectGroup.transform.localPosition = Vector3.zero;
            _goEffectGroup.transform.localScale = Vector3.one;
        }
    }
    #endregion system

    public void CreateEffect(string effectName, Vector3 position, GameObject goParent = null, float effectScaleRate = 1f)
    {
        if (_goEffect != null)
            Destroy(_goEffect);

        GameObject goEffectPrefab = fcResourceManager.LoadPrefab(effectName, fcE_Preload_Type.None, true);

        _goEffect = Instantiate(goEffectPrefab);
        fcUIUtil.ChangeParent(_goEffect, _goEffectGroup);

        if (goParent != null)
        {
            // This moves the group itself, so effects created later also land under goParent.
            fcUIUtil.ChangeParent(_goEffectGroup, goParent);
        }
        
        fcUIUtil.SetLayerRecursively(_goEffectGroup, fcLayer.p_ui);

        // The position is local to the group, so it is relative to whichever parent the group now
        // has.
        _goEffect.transform.localPosition = position;

        var particles = _goEffectGroup.GetComponentsInChildren<ParticleSystem>();
        if(particles != null && particles.Length > 0)
        {
            foreach(var particle in particles)
            {
                var particleControl = particle.gameObject.AddComponent<fcUI_ParticleSystemControl>();
                particleControl.scaleRate = effectScaleRate;
            }
        }
    }

    public void EffectDestroy()
    {
        if (_goEffect != null)
            Destroy(_goEffect);
    }

    public void SetPlayOnAwake(bool set)
    {
        if (_goEffect == null)
            return;
        ParticleSystem[] sysArr = _goEffect.GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem sys in sysArr)
        {
            // Particle modules write through to the system, so setting the copy changes the
            // effect.
            var mainModule = sys.main;
            mainModule.playOnAwake = set;
        }       
    }
}
