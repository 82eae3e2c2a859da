/*
 * Loads key/text pairs from a JSON TextAsset in Resources, chosen by the serialized GameType, and
 * serves them by key. Init must run before GetString, which returns an empty string for unknown
 * keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class FieldsJsonManager_CS : MonoBehaviour
{
    [SerializeField] private GameType _gameType;
    public GameType GameType { get { return _gameType; } }

    FieldsData _fieldsData;

    Dictionary<string, FieldObject> _fieldsDictionary = new Dictionary<string, FieldObject>();

    public void Init()
    {
        // For example, a GameType value named Foo loads the resource "FooTexts"; a missing asset
        // leaves the field set empty.
        string gameTypeName = System.Enum.GetName(typeof(GameType), _gameType) + "Texts";

        TextAsset tAsset = Resources.Load<TextAsset>(gameTypeName);

        if (tAsset != null)
        {
            _fieldsData = JsonUtility.FromJson<FieldsData>(tAsset.text);
        }
        else
        {
            _fieldsData = new FieldsData();
            _fieldsData.fields = new FieldObject[0];
        }

        foreach (var field in _fieldsData.fields)
        {
            // Dictionary.Add throws on a repeated key, whether it is duplicated in the JSON or
            // added again by a second Init call.
            _fieldsDictionary.Add(field.key, field);
        }

    }

    public string GetString(string key)
    {
        FieldObject fObject;
        if (_fieldsDictionary.TryGetValue(key, out fObject))
        {
            return fObject.text;
        }

        return string.Empty;
    }
}

[System.Serializable]
public class FieldsData
{
    public FieldObject[] fields;
}
[System.Serializable]
public class FieldObject
{
    public string key;
    public string text;
}
