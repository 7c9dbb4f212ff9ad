/*
 * Gives the renderer its own material copy and writes _value to the shader float named _name, once
 * in Awake and then every frame.
 */
using UnityEngine;

public class UniformsController : MonoBehaviour {

    public string _name = "uniformName";
    public Renderer _renderer;
    public float _value;

    private Material _material;

    void Awake() {

        _material = _renderer.material = new Material(_renderer.material);
        Update();
    }

    void Update() {

        _material.SetFloat(_name, _value);
    }
}
