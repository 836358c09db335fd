/*
 * Assigns one material to each skinned mesh renderer listed in uniformRenderer.
 */
using UnityEngine;

/// <summary>
/// ユニフォーム変えるだけ
/// </summary>
public class ChangeUniform : MonoBehaviour {

    public SkinnedMeshRenderer[] uniformRenderer;

    public void ChangeUniformMat(Material uniformMat)
    {
        foreach (SkinnedMeshRenderer smr in uniformRenderer)
        {
            smr.material = uniformMat;
        }
        
    }
}
