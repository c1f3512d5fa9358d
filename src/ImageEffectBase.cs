using UnityEngine;

/// <summary>
/// Base of the camera image effects: the material they set and blit with, made once from shader.
/// </summary>
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    private Material m_Material;

    protected Material material
    {
        get
        {
            if (m_Material == null)
            {
                m_Material = new Material(shader);
            }
            return m_Material;
        }
    }
}
