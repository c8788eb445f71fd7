/*
 * Each instance stores itself as the static instance in Awake. GetRenderTexture returns the
 * renderTexture of the instance that woke last.
 */
using UnityEngine;

public class LightBox : iMono
{
    static LightBox _instance;

    public RenderTexture renderTexture;
    public Transform subjectContainer_T;

    void Awake()
    {
        _instance = this;
    }

    public static RenderTexture GetRenderTexture()
    {
        return _instance.renderTexture;
    }
}
