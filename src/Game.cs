/*
 * Runs one round of a graph-coloring puzzle. It reads settings and progress from PlayerPrefs, then
 * builds or dequeues a graph for the current level and spawns a sprite for each node and a
 * LineRenderer for each edge. Every frame it lays the board out with a force-directed step. Start
 * calls NewGame, and after that Update plays music, removes nodes one by one once the graph is
 * fully colored, and calls ForceDirecting while pause is false. CheckComplete arms that removal,
 * which ends in CompleteComplete's scoring and menu animations, and CheckAttempt counts down
 * attempts and, at zero, hides the board and starts RestartLevel. Node GameObjects are named after
 * graph nodes and edge LineRenderers after edge Data, and most lookups go through those names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Graphs;
using UnityEngine.SocialPlatforms;

public class Game : MonoBehaviour {
    /// <summary>
    /// clipStorage supplies the music clips that Start and Update pick at random for the first
    /// AudioSource. clipStorageDrop supplies the effects for the second AudioSource, played each
    /// time Update removes a node.
    /// </summary>
    public AudioClip[] clipStorage;
    public AudioClip[] clipStorageDrop;
    public Boolean soundOn = true;
    public Boolean musicOn = true;

    public Color32 colorinactive = new Color32(118, 118, 118, 255);
    /// <summary>
    /// coloractive is written to a node sprite whenever its user color is reset to 0, and to every
    /// edge line on every ForceDirecting pass.
    /// </summary>
    public Color32 coloractive   = new Color32( 52,  52,  52, 255);

    public Single attractToCenter = 10;
    public Single repulsion = 7;
    public Single spacing = 1;

    public Single stiffness = 5;
    public Single damping = 0.4f;

    /// <summary>
    /// fast_force makes ForceDirecting write node positions directly; when it is false, the same
    /// target is reached through Rigidbody2D impulses. Level 4 switches it off.
    /// </summary>
    public Boolean fast_force = true;
    /// <summary>
    /// These are the values ForceDirecting reads. toNeigFast scales the pull toward neighbours and
    /// repulsionFast scales the push away from every node. spacingFast scales the summed force into
    /// a step, dampingFast multiplies the new position toward the origin, and marginLeftFast is
    /// subtracted from x on each pass.
    /// </summary>
    public Single toNeigFast = 0.05f;
    public Single repulsionFast = 5;
    public Single spacingFast = .1f;
    public Single dampingFast = 0.75f;
    public Single marginLeftFast = 0.5f;

    /// <summary>
    /// bonusTotal is persisted under the "bonusTotal" key and compared against the Main.bonus*
    /// thresholds that gate scoring and level unlocks.
    /// </summary>
    public Single bonusTotal;
    public Int32 level;
    /// <summary>
    /// number counts the games generated in this session and is stored into each new GameSer. At
    /// level 0 it is overwritten with the Number of a dequeued game.
    /// </summary>
    private Int32 number;
    /// <summary>
    /// top and right are the half-height and half-width of the orthographic view plus 0.2, set in
    /// Start. ForceDirecting clamps nodes 0.2 inside them, which puts the limits on the visible
    /// edge.
    /// </summary>
    public Single top;
    public Single right;    
    public Graph<String, String> graph;
    public List<LineRenderer> edges;
    public List<GameObject> nodes;
    public List<GameObject> edgeObj;
    private List<GameObject> colorObjs;
    /// <summary>
    /// games is filled only at level 0, from levels.bytes, and NewGame consumes it front first.
    /// </summary>
    public Queue<GameSer> games;
    public GameSer game;
    public GameObject selectedNode;
    /// <summary>
    /// While pause is true, Update skips ForceDirecting. It is set during NewGame, during
    /// RestartLevel's wait and after a round ends.
    /// </summary>
    public Boolean pause;
    public AAnimator anim;
    public GameObject attempt;
    public GameObject gamemenu;

    /// <summary>
    /// removeslowly and prev_time_remove drive the one-node-at-a-time removal in Update.
    /// prev_time_remove is the earliest Time.time at which the next node may go.
    /// </summary>
    private Boolean removeslowly;
    private Single prev_time_remove;
    /// <summary>
    /// prevbonusTotal keeps the score from before the last award, so CompleteComplete can tell
    /// whether a threshold was just crossed.
    /// </summary>
    private Single prevbonusTotal;
    /// <summary>
    /// The node whose name equals dragObject is skipped when ForceDirecting moves nodes, so the
    /// layout does not fight its position.
    /// </summary>
    public String dragObject = "none";

    // Use this for initialization
    void Awake () {
        // GameObject.Find only returns active objects, so the reference is taken here before
        // NewGame may deactivate Attempt.
        attempt = GameObject.Find("Attempt");
    }

    public void HardwareMenuClick()
    {
        // The hardware menu key toggles the circle menu only during play and only while the menu
        // is shown.
        if (!pause && gamemenu.activeInHierarchy) {
            gamemenu.GetComponent<GameMenuCircle>().SwitchMenu();
        }
    }

    // Use this for initialization
    void Start () {
        // The same pattern repeats for each setting: a stored value overrides the inspector
        // default, and a missing key is written with the default and saved, so later launches read
        // it back.
        if (PlayerPrefs.HasKey("bonusTotal"))
        {
            bonusTotal = PlayerPrefs.GetFloat("bonusTotal");
        }
        else
        {
            PlayerPrefs.SetFloat("bonusTotal", bonusTotal);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("soundOn"))
        {
            // Booleans are stored as ints through Convert, so 1 means true and 0 means false.
            soundOn = Convert.ToBoolean(PlayerPrefs.GetInt("soundOn"));
        }
        else
        {
            PlayerPrefs.SetInt("soundOn", Convert.ToInt32(soundOn));
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("musicOn"))
        {
            musicOn = Convert.ToBoolean(PlayerPrefs.GetInt("musicOn"));
        }
        else
        {
            PlayerPrefs.SetInt("musicOn", Convert.ToInt32(musicOn));
            PlayerPrefs.Save();
        }
        

        if (PlayerPrefs.HasKey("level"))
        {
            level = PlayerPrefs.GetInt("level");
        }
        else
        {
            PlayerPrefs.SetInt("level", level);
            PlayerPrefs.Save();
        }

        if (musicOn)
        {
            var audio = GetComponent<AudioSource>();
            audio.clip = clipStorage[UnityEngine.Random.Range(0, clipStorage.Length)];
            audio.Play();
        }

        // As an example, with orthographicSize 5 on a 1920x1080 screen, top = 5.2 and right =
        // 1.777 * 5 + 0.2, about 9.09.
        top = Camera.main.orthographicSize + 0.2f;
        right = Screen.width / (Screen.height * 1.0f) * Camera.main.orthographicSize + 0.2f;

        // The four bounce objects are moved onto the view's edges at the computed extents.
        GameObject go = GameObject.Find("bounce-top");
        go.transform.position = new Vector3(go.transform.position.x, top, 0);

        go = GameObject.Find("bounce-bottom");
        go.transform.position = new Vector3(go.transform.position.x, -top, 0);

        go = GameObject.Find("bounce-right");
        go.transform.position = new Vector3(right, go.transform.position.y, 0);

        go = GameObject.Find("bounce-left");
        go.transform.position = new Vector3(-right, go.transform.position.y, 0);

        gamemenu = GameObject.Find("MenuCircle");
        // The circle menu is placed in the bottom-right corner, inset by 0.1, at z -2.
        gamemenu.transform.position = new Vector3(right-0.1f, -top+0.1f, -2);
        
        anim = gameObject.AddComponent<AAnimator>();

        // Level 0 starts from a queue of stored games loaded from levels.bytes. Other levels
        // generate every graph.
        if (level == 0)
        {
            SaveLoad.LoadFrom("levels.bytes");
            games = new Queue<GameSer>(SaveLoad.savedGames);
        }

        nodes = new List<GameObject>();
        edges = new List<LineRenderer>();
        edgeObj = new List<GameObject>();

        // The nine color buttons are indexed by color number, which NewGame relies on when it
        // enables the first ChromaticNumber + 1 of them.
        colorObjs = new List<GameObject>();
        colorObjs.Add(GameObject.Find("Color0"));
        colorObjs.Add(GameObject.Find("Color1"));
        colorObjs.Add(GameObject.Find("Color2"));
        colorObjs.Add(GameObject.Find("Color3"));
        colorObjs.Add(GameObject.Find("Color4"));
        colorObjs.Add(GameObject.Find("Color5"));
        colorObjs.Add(GameObject.Find("Color6"));
        colorObjs.Add(GameObject.Find("Color7"));
        colorObjs.Add(GameObject.Find("Color8"));

        // NewGame needs the node and edge lists and colorObjs created above.
        NewGame();
    }

    public void MaybeNeedHideMenu()
    {
        if (gamemenu.activeInHierarchy)
        {
            gamemenu.GetComponent<GameMenuCircle>().HideMenu();
        }
    }

    // Update is called once per frame
    void Update() {

        // AudioSource 0 carries music and AudioSource 1 carries drop effects. When a track ends, a
        // new random one starts.
        AudioSource[] audios = GetComponents<AudioSource>();
        if (musicOn && !audios[0].isPlaying)
        {
            audios[0].clip = clipStorage[UnityEngine.Random.Range(0, clipStorage.Length)];
            audios[0].Play();
        }
        if (removeslowly) {            
            // Index 0 always holds node "0", which NewGame adds first, so removal takes nodes[1]
            // until only that node is left.
            if (nodes.Count > 1)
            {
                String name = nodes[1].name;
                if (Time.time >= prev_time_remove)
                {                
                    // Each edge leaving the node is matched to its LineRenderer by name, because
                    // LineRenderers are named after edge Data.
                    foreach (var i in graph.GetEdgesFrom(name))
                    {
                        for (int j = 0; j < edges.Count; ++j)
                        {
                            if (edges[j].name == i.Data)
                            {
                                Destroy(edges[j]);
                                edges.Remove(edges[j]);
                            }
                        }
                    }
                    graph.Remove(name);
                    if (soundOn)
                    {
                        audios[1].clip = clipStorageDrop[UnityEngine.Random.Range(0, clipStorageDrop.Length)];
                        audios[1].Play();
                    }
                    Destroy(this.nodes[1]);
                    this.nodes.RemoveAt(1);                    
                    // The next removal is scheduled 0.05 to 0.4 seconds later, so the nodes drop
                    // at an uneven pace.
                    prev_time_remove = Time.time + UnityEngine.Random.Range(0.05f, 0.4f);
                }
            }
            else
            {
                // Once only node "0" remains, removal stops and the round is scored.
                removeslowly = false;
                this.CompleteComplete();
            }            
        }
        if (!pause) {
            ForceDirecting();
        }
    }

    public void NewGame() {               
        // pause keeps ForceDirecting from running on half-built lists while the board is rebuilt.
        pause = true;
        if (level != 0) {
            GetComponent<Adv>().requestNewInterstitial();
        }

        // Уничтожаем имеющиеся вершины кроме 0, если же 0 есть, то перемещаем ее в (-4,0)
        foreach (var i in nodes) {
            // Node "0" is a scene object that is kept across rounds. It is the first template
            // cloned for new nodes, so it is parked at (-4,0) rather than destroyed.
            if (i.name != "0") {
                Destroy(i);
            } else {
                i.transform.position = new Vector3(-4, 0, 0);
            }            
        }        
        nodes.Clear();

        // Создаем вершину 0 для того чтобы с него удалить вершины, которые будут спадать 
        GameObject resource = GameObject.Find("0");        
        // Its color and scale are restored here because CheckComplete enlarges nodes to 1.4.
        resource.GetComponent<SpriteRenderer>().color = coloractive;        
        resource.transform.localScale = new Vector3(1, 1, 1);
        nodes.Add(resource);

        // Так как ребра рендерятся на прямую, то нет необходимости в моделях физических        
        foreach (var i in edges) {
            Destroy(i);
        }
        edges.Clear();
        foreach(var i in edgeObj) {
            Destroy(i);
        }
        edgeObj.Clear();
        
        // Уровень игры на телефоне               
        if (level == 0)
        {            
            // Stored games are played until the queue is empty or bonusTotal reaches
            // Main.bonusMedium. After that, level 0 generates random graphs.
            if (games.Count > 0 && bonusTotal < Main.bonusMedium)
            {
                game = games.Dequeue();
                graph = game.graph;
                number = game.Number;
            }
            else
            {
                // Пытаемся не более 100 раз сгенерировать граф, удовлетворяющий параметрам
                Int32 iter = 0;
                Boolean res = false;
                Int32 num_edges = 0;
                Int32 rand_nodes = 0;
                // UnityEngine.Random.Range with ints excludes the maximum, so rand_nodes is 5 or
                // 6. For 6 nodes the complete graph has 15 edges, and the request is 12 to 14
                // edges.
                for (; !res && iter < 100; ++iter)
                {
                    rand_nodes = UnityEngine.Random.Range(5, 7);
                    num_edges = rand_nodes * (rand_nodes - 1) / 2;             
                    res = GraphStr.Generate(rand_nodes, UnityEngine.Random.Range(num_edges - 3, num_edges));
                }
            
                // If every try fails, a fixed 6-node, 10-edge request is made. The graph is read
                // from GraphStr.g either way.
                if (!res) {
                    GraphStr.Generate(6, 10);
                }
                graph = GraphStr.g;
                number++;
                game = new GameSer(1, number, graph);
                // At level 0 the bonus equals the node count. The other levels use num_edges, the
                // complete-graph edge count.
                game.BonusForComplete = rand_nodes;
                graph.Coloring();
            }

            // Level 0 has no attempt limit, so the counter is hidden.
            attempt.SetActive(false);
        }

        if (level == 1) {
            
            // Levels 1 to 3 start with 2 attempts shown in the Attempt TextMesh, with its Halo off
            // until one is left.
            attempt.SetActive(true);
            attempt.GetComponent<TextMesh>().text = Convert.ToString(2);
            ((Behaviour)attempt.GetComponent("Halo")).enabled = false;

            // Each level sets its own layout strength before the nodes are spawned.
            toNeigFast = 0.05f;
            repulsionFast = 7;
            spacingFast = 0.2f;

            // Пытаемся не более 100 раз сгенерировать граф, удовлетворяющий параметрам
            Int32 iter = 0;
            Boolean res = false;
            Int32 num_edges = 0;
            Int32 rand_nodes = 0;
            for (; !res && iter < 100; ++iter)
            {
                rand_nodes = UnityEngine.Random.Range(7, 9);
                num_edges = rand_nodes * (rand_nodes - 1) / 2;             
                // rand_nodes is 7 or 8. For 8 the complete graph has 28 edges, and Range(19, 24)
                // requests 19 to 23 edges.
                res = GraphStr.Generate(rand_nodes, UnityEngine.Random.Range(num_edges - rand_nodes - 1, num_edges - 4));
            }

            if (!res) {
                GraphStr.Generate(6, 12);
            }
            graph = GraphStr.g;
            number++;
            game = new GameSer(1, number, graph);
            game.BonusForComplete = num_edges;
            graph.Coloring();
        } else if (level == 2) {
            attempt.SetActive(true);
            attempt.GetComponent<TextMesh>().text = Convert.ToString(2);
            ((Behaviour)attempt.GetComponent("Halo")).enabled = false;

            toNeigFast = 0.05f;
            repulsionFast = 5;
            spacingFast = 0.15f;

            // Пытаемся не более 100 раз сгенерировать граф, удовлетворяющий параметрам
            Int32 iter = 0;
            Boolean res = false;
            Int32 num_edges = 0;
            Int32 rand_nodes = 0;
            for (; !res && iter < 100; ++iter)
            {
                rand_nodes = UnityEngine.Random.Range(10, 12);
                num_edges = rand_nodes * (rand_nodes - 1) / 2;                             
                // rand_nodes is 10 or 11. For 10 there are 45 possible edges, so 45 / 3 = 15 and
                // the request is 25 to 27 edges.
                res = GraphStr.Generate(rand_nodes, UnityEngine.Random.Range(num_edges / 3 + 10, num_edges / 3 + 13));
            }

            if (!res) {
                GraphStr.Generate(10, 30);
            }
            graph = GraphStr.g;
            number++;
            game = new GameSer(1, number, graph);
            game.BonusForComplete = num_edges;
            graph.Coloring();
        } else if (level == 3) {
            attempt.SetActive(true);
            attempt.GetComponent<TextMesh>().text = Convert.ToString(2);   
            ((Behaviour)attempt.GetComponent("Halo")).enabled = false;

            toNeigFast = 0.1f;
            repulsionFast = 5;
            spacingFast = 0.1f;

            // Пытаемся не более 100 раз сгенерировать граф, удовлетворяющий параметрам
            Int32 iter = 0;
            Boolean res = false;
            Int32 num_edges = 0;
            Int32 rand_nodes = 0;
            for (; !res && iter < 100; ++iter)
            {
                rand_nodes = UnityEngine.Random.Range(14, 18);
                num_edges= rand_nodes * (rand_nodes - 1) / 2;                            
                // rand_nodes is 14 to 17. For 14 there are 91 possible edges, 91 * 2 / 7 = 26, and
                // the request is 36 to 41 edges.
                res = GraphStr.Generate(rand_nodes, UnityEngine.Random.Range(num_edges * 2 / 7 + 10, num_edges * 2 / 7 + 16));
            }

            if (!res) {
                GraphStr.Generate(15, 50);
            }
            graph = GraphStr.g;
            number++;
            game = new GameSer(1, number, graph);
            game.BonusForComplete = num_edges;
            graph.Coloring();
        }
        else if (level == 4)
        {
            attempt.SetActive(true);
            // Level 4 allows 3 attempts.
            attempt.GetComponent<TextMesh>().text = Convert.ToString(3);
            ((Behaviour)attempt.GetComponent("Halo")).enabled = false;

            // Level 4 also changes the base force fields, switches to Rigidbody2D movement and
            // removes the left drift. The other level branches do not set these fields back.
            attractToCenter = 1;
            repulsion = 1f;
            spacing = 0.2f;

            stiffness = 5;
            damping = 0.3f;

            fast_force = false;
            toNeigFast = 0.1f;
            repulsionFast = 10;
            spacingFast = 0.17f;
            dampingFast = 0.6f;
            marginLeftFast = 0;

            // Пытаемся не более 100 раз сгенерировать граф, удовлетворяющий параметрам
            Int32 iter = 0;
            Boolean res = false;
            Int32 num_edges = 0;
            Int32 rand_nodes = 0;
            for (; !res && iter < 100; ++iter)
            {
                rand_nodes = UnityEngine.Random.Range(13, 16);
                num_edges = rand_nodes * (rand_nodes - 1) / 2;
                // rand_nodes is 13 to 15. For 14 there are 91 possible edges, 91 / 2 = 45, and the
                // request is 50 to 53 edges.
                res = GraphStr.Generate(rand_nodes, UnityEngine.Random.Range(num_edges / 2 + 5, num_edges / 2 + 9));
            }

            if (!res)
            {
                GraphStr.Generate(14, 24);
            }
            graph = GraphStr.g;
            number++;
            game = new GameSer(1, number, graph);
            game.BonusForComplete = num_edges;
            graph.Coloring();
        }
        // скрываем объекты нижнего меню
        foreach (var i in colorObjs) {
            i.SetActive(false);
        }
        // в зависимости от количества используемых цветов, выбираем подходящие кнопочки 
        if (graph.ChromaticNumber <= 8) {
            for (int i = 0; i<=graph.ChromaticNumber; ++i) {
                colorObjs[i].SetActive(true);
            }
        }

        // так как перед этим мы перемещали 0 в -4, следовательно вершина 0 более не кандидат в "порождаемые"
        foreach(var i in graph.Nodes) {            
            if (i != "0") {
                // Each clone is made from the previously created node, starting from node "0". It
                // gets a random spot with x in -7..4 and y in -4..4, and is renamed to its graph
                // node so name lookups work.
                resource = (GameObject)Instantiate(resource, new Vector3(UnityEngine.Random.Range(-7f, 4f), UnityEngine.Random.Range(-4f, 4f), 0), Quaternion.identity); 
                resource.name = i; 
                nodes.Add(resource); 
            }
            
        }

        // One LineRenderer is made for each graph edge and named after the edge Data. Its
        // endpoints are not set here; ForceDirecting positions it on every pass.
        var prefabEdge = Resources.Load("MatEdge", typeof(Material)) as Material;
        foreach (var i in graph.Edges) {
            var line = new GameObject();
            var lineRen = line.AddComponent<LineRenderer>();
            lineRen.material = prefabEdge ;
            lineRen.useWorldSpace = true;
            lineRen.SetWidth(0.2f, 0.2f);
            lineRen.name = i.Data;       
            edges.Add(lineRen);
            edgeObj.Add(line);
        }

        pause = false;
    }

    /// <summary>
    /// Only levels above 0 use attempts. The count lives in the Attempt text. Starting from 2, the
    /// first call shows 1 with the Halo on, the second shows 0, and a third call ends the try.
    /// </summary>
    public void CheckAttempt()
    {
        if (level > 0)
        {
            int attemptVal = Convert.ToInt32(attempt.GetComponent<TextMesh>().text);
            if (attemptVal == 0)
            {
                // Hide nodes and edges first
                pause = true;

                foreach (var i in edges)
                {
                    i.GetComponent<Renderer>().enabled = false;
                }
                foreach (var i in nodes)
                {
                    i.GetComponent<SpriteRenderer>().color = coloractive;
                    // Color 0 is the value CheckComplete counts as uncolored, so this wipes the
                    // player's coloring.
                    graph.setColorUser(i.name, 0);
                    ((Behaviour)i.GetComponent("Halo")).enabled = false;
                    i.SetActive(false);

                }

                GameObject attemptFinish = GameObject.Find("AttemptFinish");
                // AttemptFinish slides to the center. RestartLevel later moves it to y -25.
                anim.AddAnimationTo(attemptFinish, AAnimator.TypeAnim.position, new Vector3(0, 0, 0), false, 1);

                // The two Sorry sources play at 0.5 and 0.75 seconds. Source 0 is then started
                // again at 1.25 seconds through a Timer coroutine.
                AudioSource[] audios = GameObject.Find("Sorry").GetComponents<AudioSource>();
                if (soundOn)
                {
                    audios[0].PlayDelayed(0.5f);
                    audios[1].PlayDelayed(0.75f);
                    StartCoroutine(Timer.Start(1.25f, () => audios[0].Play()));
                }
                // RestartLevel waits five seconds and then restores the board. pause stays true
                // until it finishes.
                StartCoroutine(RestartLevel());
            }
            else
            {
                attemptVal--;
                attempt.GetComponent<TextMesh>().text = Convert.ToString(attemptVal);
                if (attemptVal == 1)
                {
                    Behaviour haloComp = (Behaviour)GameObject.Find("Attempt").GetComponent("Halo");
                    haloComp.enabled = true;
                }

            }
        }
    }


    /// <summary>
    /// If user pressed "Reload this game" from menu when game completed
    /// </summary>
    public void Reload()
    {
        // Сбрасываем расцветку вершин
        foreach (var i in this.nodes)
        {
            // Reload clears the coloring, the node and attempt Halos and the attempt count. It
            // leaves the nodes' active state, the edge renderers and pause as they are.
            graph.setColorUser(i.name, 0);
            i.GetComponent<SpriteRenderer>().color = coloractive;
        }

        // Отключаем компонент "свечения" (Halo) для попыток, если становится на одну меньше, то свечение активируется
        if (this.attempt.activeInHierarchy)
        {            
            ((Behaviour)attempt.GetComponent("Halo")).enabled = false;
        }

        // Отключаем компоненты "свечения" (Halo) для вершин
        foreach (var i in nodes)
        {
            ((Behaviour)i.GetComponent("Halo")).enabled = false;
        }

        // Проверяем активность попыток на уровнях. И запоняем заново количество
        if (level == 1)
        {
            // Level 0 and level 4 both take the final branch and get 3, even though level 0 hides
            // the counter.
            this.attempt.GetComponent<TextMesh>().text = Convert.ToString(2);
        } else if (level == 2) {
            this.attempt.GetComponent<TextMesh>().text = Convert.ToString(2);
        } else if (level == 3) {
            this.attempt.GetComponent<TextMesh>().text = Convert.ToString(2);
        } else {
            this.attempt.GetComponent<TextMesh>().text = Convert.ToString(3);
        }
    }

    IEnumerator RestartLevel()
    {
        // The five-second wait leaves the AttemptFinish panel and the sounds time to play while
        // the board stays hidden and paused.
        yield return new WaitForSeconds(5);

        GameObject attemptFinish = GameObject.Find("AttemptFinish");
        anim.AddAnimationTo(attemptFinish, AAnimator.TypeAnim.position, new Vector3(0, -25, 0), false, 1);

        // Сбрасываем расцветку вершин и снова показываем их
        foreach (var i in this.nodes)
        {
            i.GetComponent<SpriteRenderer>().color = coloractive;
            graph.setColorUser(i.name, 0);
            // Nodes deactivated by CheckAttempt come back with their colors cleared, at the
            // positions where they were hidden.
            i.SetActive(true);
        }

        // Активируем ребра для для перерисовки их после покрашенности
        foreach (var i in this.edges)
        {
            i.GetComponent<Renderer>().enabled = true;
        }

        // Отключаем компонент "свечения" (Halo) для попыток, гарантируя неактивность на начало уровня
        Behaviour haloComp = (Behaviour)GameObject.Find("Attempt").GetComponent("Halo");
        haloComp.enabled = false;

        // Проверяем активность попыток на уровнях. И запоняем заново количество
        if (level == 1)
        {
            this.attempt.GetComponent<TextMesh>().text = Convert.ToString(2);
        } else if (level == 2) {
            this.attempt.GetComponent<TextMesh>().text = Convert.ToString(2);
        } else if (level == 3) {
            this.attempt.GetComponent<TextMesh>().text = Convert.ToString(2);
        } else {
            this.attempt.GetComponent<TextMesh>().text = Convert.ToString(3);
        }

        // Clearing pause restarts ForceDirecting, so the restored nodes move again from their old
        // positions.
        pause = false;
    }

    public void CheckComplete()
    {
        // The round is complete when no graph node still has user color 0.
        if (this.graph.GetColoredNodesByColorUser(0).Count() == 0)
        {
            
            foreach (var i in colorObjs)
            {
                i.SetActive(false);
            }

            foreach (var i in nodes) {
                // Nodes are enlarged to 1.4 to mark the win. NewGame scales node "0" back to 1.
                i.transform.localScale = new Vector3(1.4f, 1.4f, 1);
            }

            gamemenu.SetActive(false);

            // The first node drops half a second later. Update then removes the rest at random
            // intervals and calls CompleteComplete when only node "0" is left.
            prev_time_remove = Time.time + 0.5f;
            removeslowly = true;
        }
    }

    private void CompleteComplete() {
        this.pause = true;
        this.removeslowly = false;
        this.gamemenu.SetActive(true);

        foreach(var i in nodes) {
            // Node "0" is kept for the next NewGame, so it is parked off screen at (-25,-25) with
            // its motion zeroed instead of being hidden.
            if (i.name != "0") {
                i.SetActive(false);
            } else {
                i.transform.position = new Vector3(-25, -25, 0);
                Rigidbody2D body = i.GetComponent<Rigidbody2D>();
                body.velocity = Vector3.zero;
                body.angularVelocity = 0;
            }
        }

        foreach (var i in edges)
        {
            i.GetComponent<Renderer>().enabled = false;
        }
        
        if (this.attempt.activeInHierarchy)
        {
            Behaviour haloComp = (Behaviour)attempt.GetComponent("Halo");
            haloComp.enabled = false;
            attempt.SetActive(false);
        }

        // A win adds BonusForComplete only while the score is below the threshold that unlocks the
        // next level. For example, at level 1 nothing is added once bonusTotal reaches
        // Main.bonusHard. Level 4 scores only at or above Main.bonusLife.
        prevbonusTotal = bonusTotal;

        if (level == 0 && bonusTotal < Main.bonusMedium)
        {
            bonusTotal += this.game.BonusForComplete;
        }
        else if (level == 1 && bonusTotal < Main.bonusHard)
        {
            bonusTotal += this.game.BonusForComplete;
        }
        else if (level == 2 && bonusTotal < Main.bonusReallyHard)
        {
            bonusTotal += this.game.BonusForComplete;
        }
        else if (level == 3 && bonusTotal < Main.bonusLife)
        {
            bonusTotal += this.game.BonusForComplete;
        }
        else if (level == 4 && bonusTotal >= Main.bonusLife)
        {
            bonusTotal += this.game.BonusForComplete;    
        }

        if (soundOn) {
            GameObject.Find("Congrat").GetComponent<AudioSource>().Play();
        }

        // The score is saved on every win, including when nothing was added.
        PlayerPrefs.SetFloat("bonusTotal", bonusTotal);
        PlayerPrefs.Save();        

        String nameLevel = String.Empty;

        Boolean needChangeLevel = false;
        // At most one branch matches: it checks whether this win moved the score across the
        // threshold tied to the current level. A crossing shows the new-level panel; otherwise the
        // regular complete panel and its menu options appear.
        if (prevbonusTotal < Main.bonusMedium && bonusTotal >= Main.bonusMedium && level == 0)
        {
            nameLevel = "Medium";
            needChangeLevel = true;
        }
        else if (prevbonusTotal < Main.bonusHard && bonusTotal >= Main.bonusHard && level == 1)
        {
            nameLevel = "Hard";
            needChangeLevel = true;
        }
        else if (prevbonusTotal < Main.bonusReallyHard && bonusTotal >= Main.bonusReallyHard && level == 2)
        {
            nameLevel = "Really Hard";
            needChangeLevel = true;
        }
        else if (prevbonusTotal < Main.bonusLife && bonusTotal >= Main.bonusLife && level == 3)
        {
            nameLevel = "Life";
            needChangeLevel = true;
        }
        else
        {
            anim.AddAnimationTo(this.gamemenu, AAnimator.TypeAnim.scale, new Vector3(1.4f, 1.4f, 1));
            anim.AddAnimationTo(this.gamemenu, AAnimator.TypeAnim.colorSprite, coloractive);
            anim.AddAnimationTo(GameObject.Find("MenuMenu"), AAnimator.TypeAnim.position, new Vector3(1.75f, -4.85f, -2));
            anim.AddAnimationTo(GameObject.Find("MenuNew"), AAnimator.TypeAnim.position, new Vector3(2.5f, -3.25f, -2));

            GameObject.Find("MenuMenu").GetComponent<LineRenderer>().enabled = true;
            GameObject.Find("MenuNew").GetComponent<LineRenderer>().enabled = true;

            anim.AddAnimationTo(GameObject.Find("Complete"), AAnimator.TypeAnim.position, new Vector3(0, 0, 0), false, 1);
            // The TextMesh rich-text color tags show the numbers in red.
            GameObject.Find("Bonus").GetComponent<TextMesh>().text = "Bonus: " + "<color=\"red\">" + Convert.ToString(this.game.BonusForComplete) + "</color> pt";
            GameObject.Find("YourBonus").GetComponent<TextMesh>().text = "Total bonus is: " + "<color=\"red\">" + Convert.ToString(bonusTotal) + "</color> pt";
            
            Single addBonus = 0;

            // addBonus is the next threshold above the current score, which is displayed as a
            // total to reach rather than as the amount still needed.
            if (bonusTotal < Main.bonusMedium)
            {
                addBonus = Main.bonusMedium;                
            }
            else if (bonusTotal < Main.bonusHard)
            {
                addBonus = Main.bonusHard;
            }
            else if (bonusTotal < Main.bonusReallyHard)
            {                
                addBonus = Main.bonusReallyHard;
            }
            else if (bonusTotal < Main.bonusLife)
            {                
                addBonus = Main.bonusLife;
            }
            else
            {
                addBonus = 1000000;
            }

            // Past every threshold the fallback value is used, and the message becomes "You
            // reached all levels" whenever that value exceeds Main.bonusLife.
            if (addBonus <= Main.bonusLife)
            {
                GameObject.Find("NextLevelIn").GetComponent<TextMesh>().text = "Next level in: " + "<color=\"red\">" + Convert.ToString(addBonus) + "</color> pt";
            }
            else
            {
                GameObject.Find("NextLevelIn").GetComponent<TextMesh>().text = "You reached all levels";
            }

        }

        if (needChangeLevel)
        {
            // The menu expands into three options: menu, stay on this level, and play the newly
            // opened level named by nameLevel.
            anim.AddAnimationTo(this.gamemenu, AAnimator.TypeAnim.scale, new Vector3(1.4f, 1.4f, 1));
            anim.AddAnimationTo(this.gamemenu, AAnimator.TypeAnim.colorSprite, coloractive);

            anim.AddAnimationTo(GameObject.Find("MenuMenu"), AAnimator.TypeAnim.position, new Vector3(2.72f, -4.41f, -2));
            anim.AddAnimationTo(GameObject.Find("MenuStayHere"), AAnimator.TypeAnim.position, new Vector3(4.1f, -2.85f, -2));
            anim.AddAnimationTo(GameObject.Find("MenuChangeLevel"), AAnimator.TypeAnim.position, new Vector3(5.5f, -1.2f, -2));

            GameObject.Find("MenuMenu").GetComponent<LineRenderer>().enabled = true;
            GameObject.Find("MenuStayHere").GetComponent<LineRenderer>().enabled = true;
            GameObject.Find("MenuChangeLevel").GetComponent<LineRenderer>().enabled = true;

            anim.AddAnimationTo(GameObject.Find("NewLevelOpened"), AAnimator.TypeAnim.position, new Vector3(0, 0, 0), false, 1);
            GameObject.Find("MenuChangeLevel").GetComponent<TextMesh>().text = "Play " + nameLevel;
            GameObject.Find("CongratNewLevelName").GetComponent<TextMesh>().text = nameLevel;


        }
    }

    // Силовая раскладка графа: вершины отталкиваются друг от друга и притягиваются к соседям по ребрам.
    // O(max(V^2, E))
    public void ForceDirecting() {
        // Каждый раз вычисляем направление для отдельной вершины и опрашиваем все вершины, которые имеют с ним ребро
        Dictionary<String, Vector3> delta = new Dictionary<String, Vector3>();
        // All forces are computed from the current positions before any node moves, so the order
        // of nodes does not change the result.
        foreach(var i in graph.Nodes) {
            var selectNode = GameObject.Find(i);
            Vector3 direction = Vector3.zero;
            foreach(var j in graph.Nodes) {                
                if (j == selectNode.name) continue;                
                var toNode = GameObject.Find(j);
                // Two nodes on the same spot would give a zero distance, so one of them is nudged
                // by (0.1, 0.1) first.
                if (selectNode.transform.position == toNode.transform.position) {
                    toNode.transform.position = toNode.transform.position + new Vector3(0.1f, 0.1f, 0);
                }
                 
                // dist is the squared distance, so each push has magnitude repulsionFast divided
                // by the distance. For example, two nodes 2 apart on x give 7 * 2 / 4 = 3.5.
                Single dist = Mathf.Pow(selectNode.transform.position.x - toNode.transform.position.x, 2) + Mathf.Pow(selectNode.transform.position.y - toNode.transform.position.y, 2);
                direction.x += repulsionFast * (selectNode.transform.position.x - toNode.transform.position.x) / dist;                                
                direction.y += repulsionFast * (selectNode.transform.position.y - toNode.transform.position.y) / dist;

            }

            // Neighbours pull with a linear spring. With toNeigFast 0.05, a neighbour 4 units away
            // adds 0.2 toward it.
            foreach(var j in graph.GetNodesTo(i)) {                
                var toNode = GameObject.Find(j);
                
                direction.x += toNeigFast*(-selectNode.transform.position.x+toNode.transform.position.x);
                direction.y += toNeigFast*(-selectNode.transform.position.y+toNode.transform.position.y);
            }

            delta.Add(i, direction);                   
        }

        if (fast_force && !removeslowly) {
            foreach(var i in delta) {
                var node = GameObject.Find(i.Key);
                if(i.Key == dragObject) continue;
            
                Vector3 position = new Vector3();
                // A node is skipped only when both components are NaN.
                if (Single.IsNaN(i.Value.x)) {
                    if (Single.IsNaN(i.Value.y)) {
                        continue;
                    }
                }
                // For example, x = 2, force 1, spacingFast 0.1, dampingFast 0.75 and margin 0.5
                // give (2 + 0.1) * 0.75 - 0.5 = 1.075. The damping factor pulls every node toward
                // the origin and the margin shifts the layout left.
                position.x = (node.transform.position.x + i.Value.x * spacingFast) * dampingFast - marginLeftFast;
                position.y = (node.transform.position.y + i.Value.y * spacingFast) * dampingFast;
                node.transform.position = position;                            
            }
        } else {
            foreach(var i in delta) {
                var node = GameObject.Find(i.Key);
                if(i.Key == dragObject) continue;
            
                Vector3 position = new Vector3();
                if (Single.IsNaN(i.Value.x)) {
                    if (Single.IsNaN(i.Value.y)) {
                        continue;
                    }
                }
                
                position.x = (node.transform.position.x + i.Value.x * spacingFast) * dampingFast - marginLeftFast;
                position.y = (node.transform.position.y + i.Value.y * spacingFast) * dampingFast;

                // In physics mode the same target is reached through the body. Velocity is eased
                // 1% toward zero and an impulse equal to the gap to the target is applied.
                Rigidbody2D body = node.GetComponent<Rigidbody2D>();

                body.velocity = Vector3.Lerp(body.velocity, Vector3.zero, 0.01f);
                body.AddForce(position-node.transform.position, ForceMode2D.Impulse);
            }
        }

        // Обновляем предельные условия - вершины, вышедшие за границы камеры, возвращаем на край экрана.
        foreach (var i in nodes) {
            // Inactive nodes are skipped. Active ones are clamped 0.2 inside top and right, which
            // keeps them on screen.
            if (i.activeInHierarchy) {
                var newPosition = i.transform.position;
                if (newPosition.x > right - 0.2f) {
                    newPosition.x = right - 0.2f;
                } else if (newPosition.x < -right + 0.2f) {
                    newPosition.x = -right + 0.2f;
                }

                if (newPosition.y > top - 0.2f) {
                    newPosition.y = top - 0.2f;
                } else if (newPosition.y < -top + 0.2f) {
                    newPosition.y = -top + 0.2f;
                }
                i.transform.position = newPosition;
            }
        }
       
        // Перерисовуем ребра, потому как происходит обновление вершин. Ребра перерисовываются на прямую без функций Физического Движка Unity2D
        foreach(var i in edges) {
            // Each line looks up its edge by its own name and follows the current endpoint
            // positions. The lines are drawn at z 1, while nodes are spawned at z 0.
            var edge = graph.GetEdge(i.name);
            var v1 = GameObject.Find(edge.Start).transform.position;
            var v2 = GameObject.Find(edge.End).transform.position;
            v1.z = 1;
            v2.z = 1;
            i.SetColors(coloractive, coloractive);
            i.SetPosition(0, v1);
            i.SetPosition(1, v2);
        }
    }
}
