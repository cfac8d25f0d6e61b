// The host: plays Unity's part for MainScene, which is not written. It builds the scene in code,
// runs the player loop and reads one command a line from standard input:
//   <object> <method> [argument]   calls that public method on the active object of that name
//   wait <seconds>                 runs frames for that long (none while paused: the time passes away)
//   pause / resume                 OnApplicationFocus(false / true)
//   escape                         presses Escape for one frame
// After each line it runs a frame and prints the texts and panels that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    static Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
    static Dictionary<GameObject, bool> shownPanels = new Dictionary<GameObject, bool>();
    static readonly HashSet<GameObject> panels = new HashSet<GameObject>();
    static bool paused;

    public static void Main()
    {
        Console.Write(Boot());

        while (!Application.quitRequested)
        {
            // The end of input quits as Escape does.
            Console.Write(Run(Console.ReadLine() ?? "escape"));
        }
    }

    /// <summary>Starts the game: the scene, Awake, Start, OnApplicationFocus(true), a frame.</summary>
    public static string Boot()
    {
        Application.quitRequested = false;
        paused = false;
        TimeCheck.server = "127.0.0.1";
        NtpResponder.Start("127.0.0.1");
        SceneManager.Register("MainScene", BuildMainScene);
        SceneManager.LoadScene("MainScene");
        SceneManager.LoadPending();
        EngineLoop.StartAll();
        EngineLoop.Send("OnApplicationFocus", true);
        EngineLoop.Frame();
        return Changes();
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    DateTime end = DateTime.Now.AddSeconds(double.Parse(words[1], CultureInfo.InvariantCulture));
                    while (DateTime.Now < end)
                    {
                        Thread.Sleep(20);
                        if (!paused)
                        {
                            EngineLoop.Frame();
                        }
                    }
                    break;
                case "pause":
                case "resume":
                    paused = words[0] == "pause";
                    EngineLoop.Send("OnApplicationFocus", !paused);
                    break;
                case "escape":
                    Input.Press(KeyCode.Escape);
                    break;
                default:
                    Call(words);
                    break;
            }

            EngineLoop.Frame();

            if (Application.quitRequested)
            {
                EngineLoop.Send("OnApplicationQuit");
            }
        }
        catch (Exception e)
        {
            return "error: " + e.Message + "\n" + Changes();
        }

        return Changes();
    }

    /// <summary>As a button's persistent call: the argument is converted to the parameter's type.</summary>
    static void Call(string[] words)
    {
        GameObject target = GameObject.live.FirstOrDefault(g => g.name == words[0] && g.activeInHierarchy)
            ?? throw new ArgumentException("no active object " + words[0]);

        foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == words.Length - 2);

            if (method != null)
            {
                object[] args = method.GetParameters()
                    .Select(p => Convert.ChangeType(words[2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                try
                {
                    method.Invoke(behaviour, args);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
                return;
            }
        }

        throw new ArgumentException(words[0] + " has no method " + string.Join(" ", words.Skip(1)));
    }

    /// <summary>Each Text whose text changed and each panel (a GameObject field) that opened or closed.</summary>
    static string Changes()
    {
        StringBuilder output = new StringBuilder();
        Dictionary<Text, string> texts = new Dictionary<Text, string>();
        Dictionary<GameObject, bool> panelsActive = new Dictionary<GameObject, bool>();

        foreach (GameObject gameObject in GameObject.live)
        {
            // A panel starts closed.
            if (panels.Contains(gameObject))
            {
                if (shownPanels.GetValueOrDefault(gameObject) != gameObject.activeSelf)
                {
                    output.AppendLine(PathOf(gameObject) + (gameObject.activeSelf ? " opened" : " closed"));
                }
                panelsActive[gameObject] = gameObject.activeSelf;
            }

            foreach (Text text in gameObject.components.OfType<Text>())
            {
                if (shownTexts.GetValueOrDefault(text) != text.text)
                {
                    output.AppendLine(PathOf(gameObject) + ": " + text.text);
                }
                texts[text] = text.text;
            }
        }

        shownTexts = texts;
        shownPanels = panelsActive;
        return output.ToString();
    }

    static string PathOf(GameObject gameObject)
    {
        Transform parent = gameObject.transform.parent;
        return parent == null ? gameObject.name : PathOf(parent.gameObject) + "/" + gameObject.name;
    }

    /// <summary>
    /// MainScene: every public Text, Button, Image, RectTransform, Animator and GameObject field
    /// gets its own object named after the field (GameObject panels start inactive); the rest by
    /// hand.
    /// </summary>
    public static void BuildMainScene()
    {
        panels.Clear();
        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        CoinManagement coinManagement = new GameObject("CoinManagement").AddComponent<CoinManagement>();
        TutorialManager tutorialManager = new GameObject("TutorialManager").AddComponent<TutorialManager>();

        gameManager.ui = ui;
        gameManager.btnColors = new[] { new Color(1, 1, 1, 1), new Color(0.5f, 0.8f, 0.3f, 1), new Color(1, 0.84f, 0, 1) };

        ui.businessPrefab = Prefab(ui, "businessPrefab", typeof(BusinessUIElement), "Business");
        ui.managerPrefab = Prefab(ui, "managerPrefab", typeof(ManagerUIElement), "Untagged");
        ui.upgradePrefab = Prefab(ui, "upgradePrefab", typeof(UpgradesUIElement), "Untagged");
        ui.investorClubPrefab = Prefab(ui, "investorClubPrefab", typeof(InvestorClubUIElement), "Untagged");

        Fill(tutorialManager);
        tutorialManager.tutorials = new GameObject[8];
        for (int i = 0; i < tutorialManager.tutorials.Length; i++)
        {
            tutorialManager.tutorials[i] = Child(tutorialManager.tutorial.transform, "Tutorial" + i);
            tutorialManager.tutorials[i].SetActive(false);
            panels.Add(tutorialManager.tutorials[i]);
        }

        Fill(ui);
        Fill(gameManager);
        Fill(coinManagement);
    }

    /// <summary>An inactive template with its children, which UIManager clones.</summary>
    static GameObject Prefab(Component owner, string name, Type type, string tag)
    {
        GameObject prefab = Child(owner.transform, name);
        prefab.tag = tag;
        Fill(prefab.AddComponent(type));
        prefab.SetActive(false);
        return prefab;
    }

    static void Fill(Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;

            if (field.GetValue(component) == null && (type == typeof(GameObject) || type == typeof(RectTransform)
                || type == typeof(Text) || type == typeof(Button) || type == typeof(Image) || type == typeof(Animator)))
            {
                GameObject child = Child(component.transform, field.Name);

                if (type == typeof(GameObject))
                {
                    child.SetActive(false);
                    panels.Add(child);
                    field.SetValue(component, child);
                }
                else
                {
                    field.SetValue(component, type == typeof(RectTransform) ? child.transform : child.AddComponent(type));
                }
            }
        }
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent, false);
        return child;
    }
}
