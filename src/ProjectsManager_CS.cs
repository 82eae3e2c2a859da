/*
 * Loads the project definitions for the current game type from a JSON resource, restores each
 * project's saved state from PlayerPrefs, and sorts projects still waiting to appear into lists by
 * unlock condition. GameController events drive the Check methods, which hand a project to the box
 * manager and mark it Show once its threshold is met. Completing a project stores Complete,
 * removes its box and re-checks projects that name it as their prerequisite. Start fills the lists
 * and the Key lookup, so it must run before any Check or Set call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// These values are persisted as ints under "&lt;Key&gt;State" in PlayerPrefs (NeedShow 0, Show 1,
/// Complete 2), so reordering or inserting members changes the meaning of saved progress.
/// </summary>
public enum ProjectState
{
    NeedShow,
    Show,
    Complete
}

/// <summary>
/// The unlock type decides which waiting list Start files a project in, and so which event
/// re-checks it; Unlock waits on another project's completion, and Auto waits on a fixed 2000 paper
/// clips.
/// </summary>
public enum UnlockEventType
{
    Auto,
    Clips,
    Unlock,
    Creativity,
    AutoClipper,
    Processor,
    WireCost
}

public enum PriceType
{
    Operations,
    Creativity,
    Trust,
    Yomi,
    Money
}

public enum EffectEventType
{
    AutoClip,
    Wire,
    Marketing,
    Trust,
    MegaClip,
    Nada,
    RevTracker,
    Creativity,
    WireBuyer,
    Trading,
    MegaClipUnlock,
    QuantumComputing,
    PhotonicChip
}

public enum GameType
{
    PaperClip,
    PaperToilet,
    BitCoins
}

/// <summary>
/// Serializable so JsonUtility can fill the public fields from the resource text; field names must
/// match the JSON keys.
/// </summary>
[System.Serializable]
public class ProjectObjects
{
    public int Key;
    public string Name;
    public string Description;
    public UnlockEventType UnlockType;
    public int UnlockAtAmount;
    /// <summary>
    /// For Unlock-type projects this holds the Key of the prerequisite project, which
    /// CheckUnlockProjects looks up in _projectDictionary.
    /// </summary>
    public int UnlockEventName;
    public int PriceAmount;
    public int Price1;
    public PriceType Price1type;
    public int Price2;
    public PriceType Price2type;
    public int Price3;
    public PriceType Price3type;
    public EffectEventType EffectType;
    public float EffectAmount;
    public float EffectUnlockName;

    /// <summary>
    /// Excluded from JSON, so the resource never sets it; Start restores it from PlayerPrefs or
    /// defaults it to NeedShow.
    /// </summary>
    [System.NonSerialized]public ProjectState state;
}

/// <summary>
/// JsonUtility cannot parse a top-level array, so the project list is wrapped in a root object with
/// a Projects field.
/// </summary>
[System.Serializable]
public class ProjectsData{
    public List<ProjectObjects> Projects;
}

public class ProjectsManager_CS : MonoBehaviour
{
    [SerializeField] private ProjectBoxesManager_CS _projectBoxesManager;

    /// <summary>
    /// Key-to-project lookup, used to resolve the prerequisites of Unlock-type projects.
    /// </summary>
    private Dictionary<int, ProjectObjects> _projectDictionary = new Dictionary<int, ProjectObjects>();
    /// <summary>
    /// Each list holds projects of one unlock type that were NeedShow at load; entries stay after
    /// being shown and leave only through SetProjectComplete, which is why every check re-tests the
    /// state.
    /// </summary>
    private List<ProjectObjects> _clipProjects = new List<ProjectObjects>();
    private List<ProjectObjects> _unlockProjects = new List<ProjectObjects>();
    private List<ProjectObjects> _autoProjects = new List<ProjectObjects>();
    private List<ProjectObjects> _autoClipperProjects = new List<ProjectObjects>();
    private List<ProjectObjects> _creativityProjects = new List<ProjectObjects>();
    private List<ProjectObjects> _processorsProjects = new List<ProjectObjects>();
    private List<ProjectObjects> _wirePriceProjects = new List<ProjectObjects>();
    /// <summary>
    /// Projects reported through AddToEligibleList; while this list is non-empty the alert on tab 2
    /// stays on.
    /// </summary>
    private List<ProjectObjects> _eligibleProjects = new List<ProjectObjects>();

    private ProjectsData data;

    private bool _autoTypeShowed;


    void Start()
    {
        // Every handler added here is removed in OnDestroy, so the two lists must be kept in step.
        GameController_CS.Instance.OnMakePaperClip += CheckClipsProjects;
        GameController_CS.Instance.OnBuyAutoClipper += CheckAutoClipperProjects;
        GameController_CS.Instance.OnCreativityUpdate += CheckCreativityProjects;
        GameController_CS.Instance.OnProcessorOrMemoryUpdate += CheckProcessorsProjects;
        GameController_CS.Instance.OnSetWirePrice += CheckWirePriceProjects;
        // Get file based on type of game paperclip / paper toilet / bitcoins
        string jsonText = Resources.Load<TextAsset>(System.Enum.GetName(typeof(GameType), GameController_CS.Instance.FieldsJsonManager.GameType) + "Projects").text;
        data = JsonUtility.FromJson<ProjectsData> (jsonText);

        for (int i = 0; i < data.Projects.Count; i++)
        {
            ProjectObjects project = data.Projects[i];
            // Dictionary.Add throws on a duplicate Key, so every project Key in the JSON must be
            // unique.
            _projectDictionary.Add( project.Key, data.Projects[i]);

            // For Key 7 this reads "7State"; a missing entry means the project has never been
            // shown.
            if (  PlayerPrefs.HasKey(data.Projects[i].Key+"State"))
            {
                project.state = (ProjectState) PlayerPrefs.GetInt( data.Projects[i].Key + "State");
            }
            else
            {
                project.state = ProjectState.NeedShow;
            }
            //Add Projects by type in apropriate queue
            if (project.UnlockType == UnlockEventType.Auto && project.state == ProjectState.NeedShow)
            {
                _autoProjects.Add(project);
            }

            if (project.UnlockType == UnlockEventType.Clips && project.state == ProjectState.NeedShow)
            {
                _clipProjects.Add(project);
            }

            if (project.UnlockType == UnlockEventType.Unlock && project.state == ProjectState.NeedShow)
            {
                _unlockProjects.Add(project);
            }

            if (project.UnlockType == UnlockEventType.AutoClipper && project.state == ProjectState.NeedShow)
            {
                _autoClipperProjects.Add(project);
            }

            if (project.UnlockType == UnlockEventType.Creativity && project.state == ProjectState.NeedShow)
            {
                _creativityProjects.Add(project);
            }

            if (project.UnlockType == UnlockEventType.Processor && project.state == ProjectState.NeedShow)
            {
                _processorsProjects.Add(project);
            }

            if (project.UnlockType == UnlockEventType.WireCost && project.state == ProjectState.NeedShow)
            {
                _wirePriceProjects.Add(project);
            }
        }

        // Runs after the loop so every restored state is known before any box is created.
        CreateShowedProjects();
    }

    /// <summary>
    /// Rebuilds boxes for projects shown in an earlier session without calling SetProjectShow, so
    /// no tab alert is raised for them.
    /// </summary>
    private void CreateShowedProjects()
    {
        foreach (ProjectObjects project in data.Projects)
        {
            if (project.state == ProjectState.Show)
            {
                _projectBoxesManager.AddProject(project, this);
            }
        }
    }

    /// <summary>
    /// Auto projects use the fixed 2000-clip threshold instead of UnlockAtAmount, while Clips
    /// projects use their own UnlockAtAmount; for example, with UnlockAtAmount 500, 499 clips keeps
    /// the project waiting and 500 shows it.
    /// </summary>
    private void CheckClipsProjects()
    {
        foreach (ProjectObjects project in _autoProjects)
        {
            if (project.state == ProjectState.NeedShow && GameController_CS.Instance.PaperClips >= 2000)
            {
                _projectBoxesManager.AddProject(project, this);
                SetProjectShow(project);
                // SetProjectShow already sets the state to Show; this line repeats it.
                project.state = ProjectState.Show;
            }
        }

        foreach (ProjectObjects project in _clipProjects)
        {
            //Check if paperClips amount is at least the amount required and project state is NeedShow
            if (project.state == ProjectState.NeedShow && GameController_CS.Instance.PaperClips >= project.UnlockAtAmount)
            {
                _projectBoxesManager.AddProject(project, this);
                SetProjectShow(project);
                project.state = ProjectState.Show;
            }
        }

        // Saves after every check, even when nothing was shown.
        GameController_CS.Instance.Save();
    }

    /// <summary>
    /// Compares the count of bought auto clippers with each project's UnlockAtAmount; a shown
    /// project fails the NeedShow test on later events.
    /// </summary>
    private void CheckAutoClipperProjects()
    {
        foreach (ProjectObjects project in _autoClipperProjects)
        {
            //Check if bought auto clippers is at least the amount required and proj is not show
            if (project.state == ProjectState.NeedShow && GameController_CS.Instance.BoughtAutoClipper >= project.UnlockAtAmount)
            {
                _projectBoxesManager.AddProject(project,this);
                SetProjectShow(project);
                project.state = ProjectState.Show;
            }
        }

        GameController_CS.Instance.Save();
    }

    /// <summary>
    /// No GameController event triggers this; SetProjectComplete calls it, so finishing a project
    /// can reveal the projects whose UnlockEventName equals its Key. The dictionary indexer throws
    /// KeyNotFoundException if that Key belongs to no loaded project.
    /// </summary>
    private void CheckUnlockProjects()
    {
        foreach (ProjectObjects project in _unlockProjects)
        {
            // Check if the required project is completed
            if (project.state == ProjectState.NeedShow && _projectDictionary[project.UnlockEventName].state == ProjectState.Complete)
            {
                _projectBoxesManager.AddProject(project, this);
                SetProjectShow(project);
                project.state = ProjectState.Show;
            }
        }

        GameController_CS.Instance.Save();
    }

    /// <summary>
    /// Triggered on creativity updates and compares the current Creativity with UnlockAtAmount,
    /// showing each qualifying project once.
    /// </summary>
    private void CheckCreativityProjects()
    {
        foreach (ProjectObjects project in _creativityProjects)
        {
            //Check if creativity is at least the amount required and project state is NeedShow
            if (project.state == ProjectState.NeedShow && GameController_CS.Instance.Creativity >= project.UnlockAtAmount)
            {
                _projectBoxesManager.AddProject(project,this);
                SetProjectShow(project);
                project.state = ProjectState.Show;
            }
        }

        GameController_CS.Instance.Save();
    }

    /// <summary>
    /// Triggered on processor or memory updates, but only the processor count is compared with
    /// UnlockAtAmount.
    /// </summary>
    private void CheckProcessorsProjects()
    {
        foreach (ProjectObjects project in _processorsProjects)
        {
            //Check if processors are at least the amount required and project state is NeedShow
            if (project.state == ProjectState.NeedShow && GameController_CS.Instance.Processors >= project.UnlockAtAmount)
            {
                _projectBoxesManager.AddProject(project,this);
                SetProjectShow(project);
                project.state = ProjectState.Show;
            }
        }

        GameController_CS.Instance.Save();
    }

    /// <summary>
    /// Reveals a project once the wire price reaches at least UnlockAtAmount.
    /// </summary>
    private void CheckWirePriceProjects()
    {
        foreach (ProjectObjects project in _wirePriceProjects)
        {
            //Check if wire price is at least the amount required and project state is NeedShow
            if (project.state == ProjectState.NeedShow && GameController_CS.Instance.WirePrice >= project.UnlockAtAmount)
            {
                _projectBoxesManager.AddProject(project,this);
                SetProjectShow(project);
                project.state = ProjectState.Show;
            }
        }

        GameController_CS.Instance.Save();
    }

    /// <summary>
    /// Persists Show and raises the tab 2 alert only on the first transition, so repeated calls for
    /// the same project write nothing and do not alert again.
    /// </summary>
    public void SetProjectShow(ProjectObjects project)
    {
        Debug.Log ("Show");
        if (project.state != ProjectState.Show)
        {
            PlayerPrefs.SetInt(project.Key + "State",(int) ProjectState.Show);
            project.state = ProjectState.Show;

            GuiManager_CS.Instance.SetTabAlert(2);
        }
    }

    /// <summary>
    /// Order matters: the state becomes Complete before CheckUnlockProjects runs, so dependent
    /// projects see their prerequisite as done; the project also leaves its waiting list, its box
    /// and the eligible list.
    /// </summary>
    public void SetProjectComplete(ProjectObjects project)
    {
        project.state = ProjectState.Complete;
        PlayerPrefs.SetInt(project.Key + "State",(int) ProjectState.Complete);
        RemoveProjectFromNeedShowList(project, project.UnlockType);
        _projectBoxesManager.RemoveProject(project.Key);
        _eligibleProjects.Remove(project);
        CheckUnlockProjects();
    }

    /// <summary>
    /// The Contains check keeps duplicates out, so a single Remove later empties the project's
    /// entry and RemoveFromEligibleList's empty test stays accurate.
    /// </summary>
    public void AddToEligibleList(ProjectObjects project)
    {
        if (!_eligibleProjects.Contains(project))
        {
            _eligibleProjects.Add(project);

            GuiManager_CS.Instance.SetTabAlert(2);
        }
    }

    /// <summary>
    /// Clears the tab alert whenever the list ends up empty, including calls made with an already
    /// empty list or with a project that was never added.
    /// </summary>
    public void RemoveFromEligibleList(ProjectObjects project)
    {
        if (_eligibleProjects.Count > 0)
        {
            _eligibleProjects.Remove(project);
        }

        if (_eligibleProjects.Count == 0)
        {
            GuiManager_CS.Instance.RemoveTabAlert(2);
        }
    }

    /// <summary>
    /// Picks the waiting list that Start filed the project in, based on its UnlockType.
    /// </summary>
    private void RemoveProjectFromNeedShowList(ProjectObjects project, UnlockEventType type)
    {
        switch (type)
        {
            case UnlockEventType.Auto:
                _autoProjects.Remove(project);
                break;
            case UnlockEventType.Clips:
                _clipProjects.Remove(project);
                break;
            case UnlockEventType.Unlock:
                _unlockProjects.Remove(project);
                break;
            case UnlockEventType.Creativity:
                _creativityProjects.Remove(project);
                break;
            case UnlockEventType.AutoClipper:
                _autoClipperProjects.Remove(project);
                break;
            case UnlockEventType.Processor:
                _processorsProjects.Remove(project);
                break;
        }
    }

    /// <summary>
    /// Mirrors the subscriptions in Start, so GameController no longer calls into this component
    /// after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        GameController_CS.Instance.OnMakePaperClip -= CheckClipsProjects;
        GameController_CS.Instance.OnBuyAutoClipper -= CheckAutoClipperProjects;
        GameController_CS.Instance.OnCreativityUpdate -= CheckCreativityProjects;
        GameController_CS.Instance.OnProcessorOrMemoryUpdate -= CheckProcessorsProjects;
        GameController_CS.Instance.OnSetWirePrice -= CheckWirePriceProjects;
    }
}
