using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace UnityStandardAssets.ImageEffects
{
    [RequireComponent(typeof(Camera))]
    [AddComponentMenu("")] // Don't display in the add component menu
    public class ImageEffectBase : MonoBehaviour
    {
        #region Protected members

        /// <summary>
        /// Built once, from whatever shader is set at first access. Changing the shader later does
        /// not rebuild an existing material.
        /// </summary>
        protected Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(shader);
                    // HideAndDontSave keeps the material out of the hierarchy and scene file, so
                    // it is not unloaded automatically.
                    m_Material.hideFlags = HideFlags.HideAndDontSave;
                }
                return m_Material;
            }
        }

        #endregion
        public Shader shader;
        private Material m_Material;

        #region MonoBehaviour functions

        protected virtual void Start()
        {

            //if the Image Effects are not supported on target platform (i.e. Graphics Card, DX Sheder Model.
            if (!SystemInfo.supportsImageEffects)
            {
                // Disabling here runs OnDisable, which releases any material already built.
                enabled = false;
                return;
            }

            //if shader is failed to load.
            if (!shader || !shader.isSupported)
                enabled = false;
        }

        /// <summary>
        /// OnDisable is called when the MonoBehaviour becomes disabled or inactive.
        /// </summary>
        protected virtual void OnDisable()
        {
            if (m_Material)
            {
                // The overloaded null check then reports this field as null, so the getter builds
                // a fresh material after re-enable.
                DestroyImmediate(m_Material);
            }
        }

        #endregion
    }
}
