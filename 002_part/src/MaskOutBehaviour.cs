/*
 * When the AR runtime is enabled, Start replaces every material slot of this object's renderer
 * with maskMaterial; with the runtime disabled, the original materials stay.
 */
using UnityEngine;

/// <summary>
/// A custom Behaviour that replaces all materials of the renderer
/// with the mask material while the AR engine is enabled.
/// </summary>    
public class MaskOutBehaviour : MaskOutAbstractBehaviour
{
    #region MONOBEHAVIOUR_METHODS

    void Start()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            var numMaterials = GetComponent<Renderer>().materials.Length;
            // A single slot is set directly; otherwise an array of the same length is filled, so
            // three slots become three maskMaterial entries and the slot count is kept.
            if (numMaterials == 1)
            {
                GetComponent<Renderer>().sharedMaterial = maskMaterial;
            }
            else
            {
                var replacementMaterials = new Material[numMaterials];

                for (int i = 0; i < numMaterials; i++)
                {
                    replacementMaterials[i] = maskMaterial;
                }

                GetComponent<Renderer>().sharedMaterials = replacementMaterials;
            }
        }
    }

    #endregion // MONOBEHAVIOUR_METHODS
}
