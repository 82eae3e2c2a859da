using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label read from the texts file by key, and a value set by the tabs.
/// </summary>
public class Field_CS : MonoBehaviour
{
    [SerializeField] private string _key;
    [SerializeField] private Text _label;
    [SerializeField] private Text _value;

    void Start()
    {
        _label.text = GameController_CS.Instance.FieldsJsonManager.GetString(_key);
    }

    public void UpdateField(string value)
    {
        _value.text = value;
    }
}
