/*
 * Blinks a text label while at least one registered alert element remains, using a looping DOTween
 * sequence. Blink starts the loop on the first registration; StopBlinking hides the text after the
 * last removal.
 */
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

using UnityEngine.UI;

public class AutoClipperAlert_CS : MonoBehaviour
{
    private List<IButtonAlert_CS> _elementToCheck = new List<IButtonAlert_CS>();
    private Text _text;
    private Sequence _sequence;

    private bool _isBlinking;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        _text = GetComponent<Text>();
        _text.color = Color.clear;
    }

    public void Blink(IButtonAlert_CS element)
    {
        if(_text == null) Init();
        if (_elementToCheck.Contains(element)) return;

        _elementToCheck.Add(element);
        if (_isBlinking) return;
        
        _isBlinking = true;
        _text.color = Color.black;
        _sequence = DOTween.Sequence();
        // Each cycle fades out in 0.2s, holds 0.1s, fades in in 0.2s and holds 0.3s; -1 repeats it
        // forever.
        _sequence.Append(_text.DOFade(0, 0.2f)).Append(_text.DOFade(0, 0.1f)).Append(_text.DOFade(1, 0.2f)).Append(_text.DOFade(1, 0.3f)).SetLoops(-1);
    }

    public void StopBlinking(IButtonAlert_CS element)
    {
        if (_text == null) Init();

        if (_elementToCheck.Count > 0 && _elementToCheck.Contains(element))
        {
            _elementToCheck.Remove(element);
        }
        else return;

        // Unregistered elements already returned above, so only removing the last element stops
        // the loop.
        if (_elementToCheck.Count == 0)
        {
            _isBlinking = false;
            _sequence.Kill();
            _sequence.Complete();
            _text.color = Color.clear;
        }
    }
}
