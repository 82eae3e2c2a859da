/*
 * Keeps a scrolling text log on UI Text rows, reached through a static Instance that only the
 * first Awake sets; any later copy destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Console_CS : MonoBehaviour
{
    private static Console_CS _instance;
    public static Console_CS Instance {get { return _instance; } }

    [SerializeField] private Text[] rows;
    void Awake() {
        if(_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        InitRows();
    }
    
    private void InitRows() 
    {

        foreach (var row in rows )
        {
            row.text = ".";
        }

        rows[0].text = "Welcome to Universal PaperClips";
    }
    public void SetNewRow(string text)
    {
        // Shifts from the bottom up so that each row copies its upper neighbour before that row is
        // overwritten; the last row's text is dropped and row 0 takes the new line.
        for(int i = rows.Length-1 ; i > 0; i--)
        {
            rows[i].text = rows[i-1].text;
        }
        rows[0].text = text;
    }

    public void Clear()
    {
        for(int i = 0; i < rows.Length; i++)
        {
            rows[i].text = ".";
        }
    }
}
