/*
 * Keeps one UI box per project under _content and holds three records of it in step: the box list,
 * a key-to-project map and the set of keys last seen as affordable. Each frame Update rechecks
 * every box and tells the ProjectsManager_CS given to AddProject only about changes. A click plays
 * the click sound, then Buy rechecks, pays, applies the effect and marks the project complete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a box for each shown project under the content and tells the projects manager when a
/// box becomes affordable or stops being so.
/// </summary>
public class ProjectBoxesManager_CS : MonoBehaviour
{
    [SerializeField] private RectTransform _content;

    private List<ProjectBox> _boxes = new List<ProjectBox>();
    /// <summary>
    /// Keyed by ProjectObjects.Key; Dictionary.Add in AddProject throws on a key already present,
    /// so a key can be added again only after RemoveProject.
    /// </summary>
    private Dictionary<int, ProjectObjects> _projects = new Dictionary<int, ProjectObjects>();
    /// <summary>
    /// Keys reported to the manager as affordable and not yet reported back.
    /// </summary>
    private HashSet<int> _affordable = new HashSet<int>();
    private ProjectsManager_CS _manager;

    /// <summary>
    /// Box with name, description, prices and a button named after the project that buys it.
    /// </summary>
    public void AddProject(ProjectObjects project, ProjectsManager_CS manager)
    {
        _manager = manager;

        GameObject box = new GameObject("Box");
        box.transform.SetParent(_content, false);

        // Only the first PriceAmount of the three fixed slots are shown: with PriceAmount 2 and
        // prices 500 and 20, the text is each amount followed by its type's symbol, the two joined
        // by a comma.
        int[] prices = Prices(project);
        PriceType[] types = Types(project);
        List<string> priceTexts = new List<string>();
        for (int i = 0; i < project.PriceAmount; i++)
        {
            priceTexts.Add(prices[i] + " " + types[i].ValutSymbol());
        }

        AddText(box.transform, "Name", project.Name);
        AddText(box.transform, "Description", project.Description);
        AddText(box.transform, "Price", string.Join(", ", priceTexts));

        GameObject buttonObject = new GameObject(project.Name);
        buttonObject.transform.SetParent(box.transform, false);
        buttonObject.AddComponent<Image>();
        Button button = buttonObject.AddComponent<Button>();
        // Listeners run in the order added, so the click sound plays before Buy, even when Buy
        // then returns without buying.
        button.onClick.AddListener(() => SoundManager_CS.Instance.PlayClick());
        button.onClick.AddListener(() => Buy(project));

        _boxes.Add(new ProjectBox { id = project.Key, box = (RectTransform)box.transform });
        _projects.Add(project.Key, project);
    }

    /// <summary>
    /// Destroys the project's box and forgets it.
    /// </summary>
    public void RemoveProject(int key)
    {
        Destroy(_boxes.Find(b => b.id == key).box.gameObject);
        _boxes.RemoveAll(b => b.id == key);
        _projects.Remove(key);
        // Dropping the key here sends no RemoveFromEligibleList, and a later AddProject with this
        // key starts again as not affordable.
        _affordable.Remove(key);
    }

    void Update()
    {
        // Boxes start as not affordable; the manager hears only of changes.
        foreach (ProjectBox box in _boxes)
        {
            ProjectObjects project = _projects[box.id];
            bool affordable = IsAffordable(project);
            // HashSet.Add is true only if the key was absent, so a box that stays affordable sends
            // nothing; the else branch tests !affordable itself, so an affordable box never
            // reaches Remove.
            if (affordable && _affordable.Add(box.id))
            {
                _manager.AddToEligibleList(project);
            }
            else if (!affordable && _affordable.Remove(box.id))
            {
                _manager.RemoveFromEligibleList(project);
            }
        }
    }

    /// <summary>
    /// Pays, applies the effect and completes the project; an unaffordable click does nothing.
    /// </summary>
    private void Buy(ProjectObjects project)
    {
        // Checked again because resources may have fallen since Update last found the project
        // affordable.
        if (!IsAffordable(project))
        {
            return;
        }

        int[] prices = Prices(project);
        PriceType[] types = Types(project);
        // Each slot pays its own amount in its own type, over the same PriceAmount slots that
        // IsAffordable checked.
        for (int i = 0; i < project.PriceAmount; i++)
        {
            prices[i].PayProjectWithValut(types[i]);
        }

        GameController_CS.Instance.ApplyProjectEffect(project);
        _manager.SetProjectComplete(project);
        Console_CS.Instance.SetNewRow(project.Name + " complete");
    }

    private static bool IsAffordable(ProjectObjects project)
    {
        int[] prices = Prices(project);
        PriceType[] types = Types(project);
        for (int i = 0; i < project.PriceAmount; i++)
        {
            if (!prices[i].ValutAvailable(types[i]))
            {
                return false;
            }
        }
        return true;
    }

    private static int[] Prices(ProjectObjects project)
    {
        return new int[] { project.Price1, project.Price2, project.Price3 };
    }

    private static PriceType[] Types(ProjectObjects project)
    {
        return new PriceType[] { project.Price1type, project.Price2type, project.Price3type };
    }

    private static void AddText(Transform parent, string name, string text)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent, false);
        child.AddComponent<Text>().text = text;
    }
}
