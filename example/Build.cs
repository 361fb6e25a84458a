using System;
using UnityEngine;

namespace Host
{
    /// <summary>Small helpers the scene builders share: objects, labels, buttons and idle tweens.</summary>
    static class Build
    {
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        public static T Add<T>(this GameObject go) where T : Component, new()
        {
            return go.AddComponent<T>();
        }

        public static UILabel Label(string name, GameObject parent, string text = "")
        {
            UILabel label = Obj(name, parent).Add<UILabel>();
            label.text = text;
            return label;
        }

        /// <summary>Placed beside its earlier siblings, so that a button covers another only where a builder stacks them.</summary>
        public static GameObject Button(string name, GameObject parent, params Action[] onClick)
        {
            GameObject go = Obj(name, parent, 100 * parent.transform.childCount);
            go.Add<UISprite>();
            go.Add<UIButton>().onClick.AddRange(onClick);
            return go;
        }

        public static void Wire(GameObject button, params Action[] onClick)
        {
            button.GetComponent<UIButton>().onClick.AddRange(onClick);
        }

        /// <summary>A tween that waits for its script to play it.</summary>
        public static T Tween<T>(this GameObject go) where T : UITweener, new()
        {
            T tween = go.AddComponent<T>();
            tween.enabled = false;
            return tween;
        }

        /// <summary>A popup page: a sprite that scales in when its script plays it.</summary>
        public static GameObject Page(string name, GameObject parent)
        {
            GameObject go = Hidden(Obj(name, parent));
            go.Add<UISprite>();
            TweenScale scale = go.Tween<TweenScale>();
            scale.from = Vector3.one * 0.3f;
            scale.to = Vector3.one;
            scale.duration = 0.3f;
            return go;
        }

        /// <summary>A tip that the scripts move, scale or fade in.</summary>
        public static GameObject Tip(string name, GameObject parent, string text)
        {
            GameObject go = Hidden(Obj(name, parent));
            go.Add<UISprite>();
            go.Tween<TweenPosition>();
            go.Tween<TweenScale>();
            go.Tween<TweenAlpha>();
            Label("Text", go, text);
            return go;
        }

        public static BoxCollider Box(this GameObject go, float sizeX, float sizeY, float sizeZ, float centerY = 0)
        {
            BoxCollider box = go.Add<BoxCollider>();
            box.size = new Vector3(sizeX, sizeY, sizeZ);
            box.center = new Vector3(0, centerY, 0);
            return box;
        }

        public static AudioSource Sound(string name, GameObject parent)
        {
            return Obj(name, parent).Add<AudioSource>();
        }

        /// <summary>A scene's background music: tagged for SoundControl, playing, and set to play again when enabled.</summary>
        public static AudioSource Music(string name, GameObject parent)
        {
            AudioSource music = Sound(name, parent);
            music.gameObject.tag = "BackgrounMusic";
            music.gameObject.Add<SoundControl>().soundType = SourceType.背景音乐;
            music.playOnAwake = true;
            music.Play();
            return music;
        }

        /// <summary>A prefab with a renderer and a particle system, as the effects are.</summary>
        public static GameObject Effect(string name)
        {
            GameObject go = Obj(name);
            go.Add<ParticleSystem>();
            go.Add<AudioSource>();
            return Engine.Prefab(go);
        }
    }
}
