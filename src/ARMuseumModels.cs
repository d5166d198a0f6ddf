/*
 * On start, every configured model object is hidden, and then each entry whose type matches the
 * one read from SavedArModel is shown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Museum;

public class ARMuseumModels : BelmeZa.UnityBehaviour
{
    // why struct instead of Dictionary<ModelType, GameObject>
    // because we need editor easy configuration
    [Serializable]
    struct Model
    {
        public GameObject gameObject;
        public ArModelType type;
    }

    [SerializeField]
    List<Model> models;

    void Start()
    {
        var model = new SavedArModel();

        HideAll();
        Show(model.GetModel());
    }

    void HideAll()
    {
        for (var i = 0; i < models.Count; ++i)
        {
            models[i].gameObject.SetActive(false);
        }
    }

    void Show(ArModelType type)
    {
        for (var i = 0; i < models.Count; ++i)
        {
            // Every entry with the matching type is shown, not just the first; if none match, all
            // models stay hidden.
            if (models[i].type == type)
            {
                models[i].gameObject.SetActive(true);
            }
        }
    }
}
