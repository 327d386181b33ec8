/*
 * Builds a main menu as a small graph of seven node sprites named "0" to "6", joined by
 * line-renderer edges, and moves them every frame with a force-directed layout. Start loads the
 * bonus total and the sound and music flags from PlayerPrefs, writing defaults on first run. It
 * then starts a random music clip, pins four bounce objects to the screen edges, clones node "0"
 * into nodes "1" to "6", pairs each node with a menu label, greys out difficulty nodes whose
 * threshold exceeds bonusTotal, hides most labels and creates the edges. Update keeps music
 * playing, moves nodes by one of two force models chosen by fast_force, redraws edges from the
 * graph, and pulls each visible label toward its node with a three-point leader line. Nodes, edges
 * and labels are looked up by GameObject name every frame, so names must stay unique and match the
 * graph keys.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Graphs;

public class Main : MonoBehaviour {
	/// <summary>
	/// A clip is picked at random in Start and again whenever playback stops in Update, so the
	/// array must not be empty while musicOn is true: Random.Range(0, 0) gives 0, and indexing an
	/// empty array throws.
	/// </summary>
	public AudioClip[] clipStorage;
	/// <summary>
	/// Persisted under the key "bonusTotal". It is compared with the thresholds below only in
	/// Start, so locked or unlocked tinting stays fixed for the rest of the scene.
	/// </summary>
	public float bonusTotal;
	/// <summary>
	/// A difficulty node is greyed when bonusTotal is strictly below its threshold. For example, a
	/// total of 10 unlocks Medium (10 &lt; 10 is false) but not Hard (200).
	/// </summary>
	public const float bonusMedium = 10f;
	public const float bonusHard = 200f;
	public const float bonusReallyHard = 600f;
	public const float bonusLife = 1500f;
		
	// Force directed laytout settings.
	public Graph<string, string> graph;
	/// <summary>
	/// Holds one LineRenderer per graph edge, each named exactly like its graph edge value (for
	/// example "0-1"), because Update resolves endpoints with graph.GetEdge(edge.name).
	/// </summary>
	public List<LineRenderer> edges;
	/// <summary>
	/// Maps a node name to its label object. It is filled in Start and read there to tint the
	/// labels of locked difficulties.
	/// </summary>
	public Dictionary<string, GameObject> Menus;
	
	/// <summary>
	/// Stored in PlayerPrefs as an int, 0 or 1.
	/// </summary>
	public bool soundOn = true;
	public bool musicOn = true;
	/// <summary>
	/// Grey used for locked difficulty nodes and their labels; coloractive below is used for the
	/// help node and for every edge in Update.
	/// </summary>
	public Color32 colorinactive = new Color32 (118, 118, 118, 255);
	public Color32 coloractive = new Color32 (52, 52, 52, 255);
	// Force directed properties, oude principe.
	/// Force to the center.
	public float attractToCenter = 15f;
	/// unconected nodes repulsion for eachother.
	public float repulsion = 10f;
	/// connected node distance.
	public float spacing = 0.1f;
	/// relaxes node to spacing distance.
	public float stiffness = 100f;
	/// <summary>
	/// Used only when fast_force is false. It scales the summed force into the impulse, so a force
	/// of (10, 0) becomes an impulse of (9, 0).
	/// </summary>
	public float damping = 0.9f;
	
	/// <summary>
	/// When true, node positions are written directly using the *Fast fields. When false, forces
	/// are applied as Rigidbody2D impulses using the fields above.
	/// </summary>
	public bool fast_force = true;
	/// Force directed properties, nieuw principe voor gelijkmatige spreiding en zonder centraal aantrekken.
	public float toNeigFast = 0.2f;
	/// <summary>
	/// Repulsion falls off with distance, giving a magnitude of repulsionFast / distance; two nodes
	/// 2 units apart push each other with 2.5.
	/// </summary>
	public float repulsionFast = 5f;
	/// <summary>
	/// Converts the summed force into a displacement before damping.
	/// </summary>
	public float spacingFast = 0.1f;
	/// <summary>
	/// Multiplies the whole new position, not just the step, so every node is pulled toward the
	/// origin each frame; this takes the place of attractToCenter.
	/// </summary>
	public float dampingFast = 0.75f;
	/// <summary>
	/// Subtracted from x every frame. A node with no force settles where x = 0.75x - 0.5, which is
	/// x = -2, so the layout drifts left of centre.
	/// </summary>
	public float marginLeftFast = 0.5f;
	
	// Collider exception.
	// Node which is controlled by the mouse and not freely by the algoritm.
	public string dragObject = "none";

    void Awake() {
        
    }
    /// <summary>
    /// The order matters here: bonusTotal is loaded before the tinting that reads it, and the
    /// labels are found and stored before they are deactivated, because GameObject.Find does not
    /// return inactive objects.
    /// </summary>
    void Start() {
		// Each setting is read if it is stored; otherwise the current default is written and
		// saved, so later runs take the stored branch.
		if(PlayerPrefs.HasKey("bonusTotal")){
			bonusTotal = PlayerPrefs.GetFloat("bonusTotal");
		}
		else{
			PlayerPrefs.SetFloat("bonusTotal", bonusTotal);
			PlayerPrefs.Save();
		}
		if(PlayerPrefs.HasKey("soundOn")){
			// Booleans are stored as ints; Convert.ToBoolean maps any nonzero value to true.
			soundOn = Convert.ToBoolean(PlayerPrefs.GetInt("soundOn"));
		}
		else{
			PlayerPrefs.SetInt("soundOn", Convert.ToInt32(soundOn));
			PlayerPrefs.Save();
		}
		if(PlayerPrefs.HasKey("musicOn")){
			musicOn = Convert.ToBoolean(PlayerPrefs.GetInt("musicOn"));
		}
		else{
			PlayerPrefs.SetInt("musicOn", Convert.ToInt32(musicOn));
			PlayerPrefs.Save();
		}
			
		if(musicOn){
			// Requires an AudioSource on the same GameObject.
			AudioSource Audio = GetComponent <AudioSource> ();
			Audio.clip = clipStorage[UnityEngine.Random.Range(0, clipStorage.Length)];
			Audio.Play();
		}
		
		// orthographicSize is half the view height, and multiplying it by the aspect ratio gives
		// half the width; the 0.2 margin puts the bounce objects just outside the view. For size 5
		// at 1920x1080 this gives 5.2 and about 9.09.
		float screenHeight = Camera.main.orthographicSize + 0.2f;
		float screenWidth = (float)Screen.width / Screen.height * Camera.main.orthographicSize + 0.2f;

		GameObject tempSphere;
		
		// Each bounce object keeps its other coordinate; z is forced to 0.
		tempSphere = GameObject.Find("bounce-top");
		tempSphere.transform.position = new Vector3(tempSphere.transform.position.x, screenHeight, 0);
		
		tempSphere = GameObject.Find("bounce-bottom");
        tempSphere.transform.position = new Vector3(tempSphere.transform.position.x, -screenHeight, 0);
        
        tempSphere = GameObject.Find("bounce-right");
		tempSphere.transform.position = new Vector3(screenWidth, tempSphere.transform.position.y, 0);
        
        tempSphere = GameObject.Find("bounce-left");
		tempSphere.transform.position = new Vector3(-screenWidth, tempSphere.transform.position.y, 0);
        
        
        
        Menus = new Dictionary<string, GameObject>();
        
        edges = new List<LineRenderer>();
        graph = new Graph<string, string>();
		
		// Scene node "0" must exist; it is the template for the other six nodes.
		GameObject ancor = GameObject.Find("0");
		graph.Add(ancor.name);
		Menus.Add(ancor.name, GameObject.Find("MenuSettings"));
        
        // Each new node is cloned from the previous clone, not from "0", so it starts with that
        // clone's tint; positions are random within x -7..4 and y -4..4.
        ancor= (GameObject) Instantiate(ancor, new Vector3(UnityEngine.Random.Range(-7f, 4f), UnityEngine.Random.Range(-4f, 4f), 0), Quaternion.identity);
		ancor.name = "1";
		graph.Add(ancor.name);
		Menus.Add(ancor.name, GameObject.Find("MenuEasy"));
        
		ancor= (GameObject) Instantiate(ancor, new Vector3(UnityEngine.Random.Range(-7f, 4f), UnityEngine.Random.Range(-4f, 4f), 0), Quaternion.identity);
		ancor.name = "2";
		graph.Add(ancor.name);
		Menus.Add(ancor.name, GameObject.Find("MenuMedium"));
		// The label's line fades from grey to white, and both the node and its text turn grey.
		if(bonusTotal < bonusMedium){
				ancor.GetComponent<SpriteRenderer>().color = colorinactive;
				Menus[ancor.name].GetComponent<LineRenderer>().SetColors(colorinactive, Color.white);
				Menus[ancor.name].GetComponent<TextMesh>().color = colorinactive;
		}
        
        
		ancor= (GameObject) Instantiate(ancor, new Vector3(UnityEngine.Random.Range(-7f, 4f), UnityEngine.Random.Range(-4f, 4f), 0), Quaternion.identity);
		ancor.name = "3";
		graph.Add(ancor.name);
		Menus.Add(ancor.name, GameObject.Find("MenuHard"));
		if(bonusTotal < bonusHard){
				ancor.GetComponent<SpriteRenderer>().color = colorinactive;
				Menus[ancor.name].GetComponent<LineRenderer>().SetColors(colorinactive, Color.white);
				Menus[ancor.name].GetComponent<TextMesh>().color = colorinactive;
		}
        
		ancor= (GameObject) Instantiate(ancor, new Vector3(UnityEngine.Random.Range(-7f, 4f), UnityEngine.Random.Range(-4f, 4f), 0), Quaternion.identity);
		ancor.name = "4";
		graph.Add(ancor.name);
		Menus.Add(ancor.name, GameObject.Find("MenuReallyHard"));
		if(bonusTotal < bonusReallyHard){
				ancor.GetComponent<SpriteRenderer>().color = colorinactive;
				Menus[ancor.name].GetComponent<LineRenderer>().SetColors(colorinactive, Color.white);
				Menus[ancor.name].GetComponent<TextMesh>().color = colorinactive;
		}
        
		ancor= (GameObject) Instantiate(ancor, new Vector3(UnityEngine.Random.Range(-7f, 4f), UnityEngine.Random.Range(-4f, 4f), 0), Quaternion.identity);
		ancor.name = "5";
		graph.Add(ancor.name);
		Menus.Add(ancor.name, GameObject.Find("MenuLife"));
		if(bonusTotal < bonusLife){
				ancor.GetComponent<SpriteRenderer>().color = colorinactive;
				Menus[ancor.name].GetComponent<LineRenderer>().SetColors(colorinactive, Color.white);
				Menus[ancor.name].GetComponent<TextMesh>().color = colorinactive;
		}
				
		ancor= (GameObject) Instantiate(ancor, new Vector3(UnityEngine.Random.Range(-7f, 4f), UnityEngine.Random.Range(-4f, 4f), 0), Quaternion.identity);
		ancor.name = "6";
		graph.Add(ancor.name);
		Menus.Add(ancor.name, GameObject.Find("MenuHowTo"));
		// Node "6" is cloned from node "5", which may be grey, so its colour is set explicitly to
		// the active colour.
		ancor.GetComponent<SpriteRenderer>().color = coloractive;
		Menus[ancor.name].GetComponent<LineRenderer>().SetColors(coloractive, Color.red);
		Menus[ancor.name].GetComponent<TextMesh>().color = coloractive;
		
		// Visability determining
		GameObject.Find("1").transform.localScale = new Vector3 (1.4f, 1.4f, 1f);
		
		// Every label except MenuEasy is hidden. From now on GameObject.Find returns null for
		// these labels, and Update uses that to skip them. Node "1" was enlarged only after all
		// cloning, so no clone inherits its larger scale.
		GameObject.Find("MenuSettings").SetActive (false);
		GameObject.Find("MenuMedium").SetActive (false);
		GameObject.Find("MenuHard").SetActive (false);
		GameObject.Find("MenuReallyHard").SetActive (false);
		GameObject.Find("MenuLife").SetActive (false);
		GameObject.Find("MenuHowTo").SetActive (false);
		
		// Edges form spokes from "0" to each of "1" to "6" plus a ring 1-2-3-4-5-6-1, twelve in
		// all.
		float edgeWidth = 0.2f;
		Material lineMaterial;
		
		// De eerste edge
		lineMaterial = (Material)Resources.Load("MatEdge", typeof(Material));
		// The graph edge value and the LineRenderer name must be the same string, since Update
		// matches them by name.
		graph.AddEdge("0", "1", "0-1");
		// Each edge gets its own unparented GameObject, and its LineRenderer uses world-space
		// positions that Update rewrites every frame.
		GameObject edgeContainer = new GameObject ();
		LineRenderer edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "0-1";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("0", "2", "0-2");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "0-2";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("0", "3", "0-3");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "0-3";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("0", "4", "0-4");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "0-4";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("0", "5", "0-5");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "0-5";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("0", "6", "0-6");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "0-6";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("1", "2", "1-2");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "1-2";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("2", "3", "2-3");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "2-3";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("3", "4", "3-4");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "3-4";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("4", "5", "4-5");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "4-5";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("5", "6", "5-6");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "5-6";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
		
		graph.AddEdge("6", "1", "6-1");
		edgeContainer = new GameObject ();
		edge = edgeContainer.AddComponent<LineRenderer> ();
		edge.material = lineMaterial;
		edge.useWorldSpace = true;
		edge.name = "6-1";
		edge.SetWidth (edgeWidth, edgeWidth);
		edges.Add (edge);
	}

	// Update is called once per frame
	void Update () {
			// Starts a new random clip whenever the current one has finished while music is
			// enabled.
			AudioSource Audio = GetComponent <AudioSource> ();
			if(musicOn && !Audio.isPlaying){
				Audio.clip = clipStorage[UnityEngine.Random.Range(0, clipStorage.Length)];
				Audio.Play();
			}

		GameObject node;
        // Forces for every node are collected before any node moves, so each node's force reads
        // the other nodes' positions before this frame's update (apart from the overlap nudge
        // below).
        Dictionary<string, Vector3> forces = new Dictionary<string, Vector3>();
        
        if(fast_force){
        
            foreach (string nodeName in graph.Nodes)
            {
                node = GameObject.Find(nodeName);
                // Nodes repulse eachother
                Vector3 force = Vector3.zero;
                foreach (string neighbor in graph.Nodes) {
                    if(neighbor == node.name){
                        continue;
                    }
                
                    // Get neighbor
                    GameObject other = GameObject.Find(neighbor);
            
                    // Only exact overlap is caught. It would give a zero squared distance and a
                    // division by zero, so the other node is shifted by (0.1, 0.1) first.
                    if (node.transform.position == other.transform.position) {
                        other.transform.position = other.transform.position + new Vector3(0.1f, 0.1f, 0);
                    }
                    
					// This is the squared distance. Dividing the offset by it gives a vector of
					// length repulsionFast / distance pointing away from the other node.
					float distance = (Mathf.Pow(node.transform.position.x - other.transform.position.x, 2)
						+ Mathf.Pow(node.transform.position.y - other.transform.position.y, 2));
					force.x += repulsionFast*(node.transform.position.x - other.transform.position.x)/(distance);
					force.y += repulsionFast*(node.transform.position.y - other.transform.position.y)/(distance);
                }
                
                // Force to connected nodes
                foreach (string toNeighbor in graph.GetNodesTo(nodeName)) {
                    GameObject toNode = GameObject.Find(toNeighbor);
                    force.x += toNeigFast*(-node.transform.position.x+toNode.transform.position.x);
                    force.y += toNeigFast*(-node.transform.position.y+toNode.transform.position.y);
                }
                
                // The key is the graph node name, which the apply loop uses to find the GameObject
                // again.
                forces.Add(nodeName, force);
            
            }


            foreach (KeyValuePair<string, Vector3> valuePair in forces) {
                node = GameObject.Find(valuePair.Key);
                
                //foute drag handlers.
                if(valuePair.Key == dragObject){
                    // The dragged node keeps whatever position is set for it elsewhere.
                    continue;
                }
                
                
                Rigidbody2D rigidbody = node.GetComponent<Rigidbody2D>();
                
                // Velocities are cleared so the physics body does not move the node away from the
                // position written directly below.
                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = 0f;
                
                Vector3 po = new Vector3();
                
			    // The node is skipped only when both components are NaN.
			    if(float.IsNaN(valuePair.Value.x) && float.IsNaN(valuePair.Value.y)){
			        continue; // NOT A NUMBER ?!!?!?!?!
			    }
				
				// Worked example: position (2, 1) with force (1, 0) gives x = (2 + 0.1) * 0.75 -
				// 0.5 = 1.075 and y = 0.75. The z coordinate becomes 0 because po.z is never set.
				po.x = (node.transform.position.x + valuePair.Value.x * spacingFast) * dampingFast - marginLeftFast;
				po.y = (node.transform.position.y + valuePair.Value.y * spacingFast) * dampingFast;
				
                node.transform.position = po;
            }
        }else{
        
            // Classic model: inverse-square repulsion, a spring toward each neighbour with rest
            // length spacing, and a constant pull toward the origin, applied as impulses.
            foreach (string nodeName in graph.Nodes)
            {
                Vector3 force = Vector3.zero;
                node = GameObject.Find(nodeName);
                // Nodes repulse eachother
                foreach (string neighbor in graph.Nodes) {
                    if(neighbor == node.name){
                        continue;
                    }
                
                    // Get neighbor
                    GameObject other = GameObject.Find(neighbor);
                
                    // Neighbors should not be in the same location.
                    Vector3 repulseForce = node.transform.position - other.transform.position;
                    // The 0.1 offset keeps the divisor nonzero. For a distance of 1.9 the push is
                    // 10 / (2^2 * 0.5) = 5; coincident nodes get none, because the normalized zero
                    // vector is zero.
                    force += repulseForce.normalized * repulsion / (Mathf.Pow(repulseForce.magnitude + 0.1f, 2f) * 0.5f);
                }
                
                // Force to connected nodes
                foreach (string toNeighbor in graph.GetNodesTo(nodeName)) {
                    GameObject toNode = GameObject.Find(toNeighbor);
                    // Nodes should maintain every connected object at spacing distance.
                    Vector3 toNodeForce = node.transform.position - toNode.transform.position;
                    // Stretch is negative when the pair is farther apart than spacing. Because
                    // toNodeForce points from the neighbour to this node, that negative value
                    // pulls toward the neighbour; at distance 2.1 it is 100 * -2 * 0.5 = -100.
                    float stretch = spacing - toNodeForce.magnitude;
                    force += (toNodeForce.normalized * (stiffness * stretch * 0.5f));
                }
                
                // Countracts centrifugal force.
                force += (-node.transform.position.normalized * attractToCenter);
                // The centre pull has a constant magnitude of attractToCenter wherever the node
                // is, and vanishes only at the origin itself.
                forces.Add(nodeName, force);
            
            }


            foreach (KeyValuePair<string, Vector3> valuePair in forces) {
			    if(float.IsNaN(valuePair.Value.x) && float.IsNaN(valuePair.Value.y)){
			        continue; // NOT A NUMBER ?!!?!?!?!
			    }
                node = GameObject.Find(valuePair.Key);
                
                Rigidbody2D rigidbody = node.GetComponent<Rigidbody2D>();
                
                // Velocity is cleared every frame, so motion comes only from this frame's impulse
                // and nothing carries over.
                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = 0f;
                
                Vector3 po = new Vector3();
                po.x = valuePair.Value.x * damping;
                po.y = valuePair.Value.y * damping;
                
                // The impulse changes velocity at once; the body moves on the next physics step.
                rigidbody.AddForce(po, ForceMode2D.Impulse);
            }
		}

		// Each edge is redrawn between the current positions of its graph endpoints, with both
		// ends at z = 1 so all lines share one fixed depth. The colour is reset every frame.
		foreach (LineRenderer edge in edges){
					Edge<string, string> realEdge = graph.GetEdge(edge.name);
					
					GameObject start = GameObject.Find(realEdge.Start);
					GameObject stop = GameObject.Find(realEdge.End);
					
					Vector3 startPos = start.transform.position;
					Vector3 stopPos = stop.transform.position;
					
					
					startPos.z = 1.0f;
					stopPos.z = 1.0f;
					
					edge.SetColors(coloractive, coloractive);
					edge.SetPosition(0, startPos);
					edge.SetPosition(1, stopPos);
		}
		
		GameObject MenuObject;
		LineRenderer MenuLine;
		Rigidbody2D MenuBody;
		Vector3 cirkelPosition;
		
		// Only active labels are processed, because Find skips inactive ones. Each label's own
		// Rigidbody2D is pulled toward its node.
		MenuObject = GameObject.Find("MenuEasy");
		if (MenuObject != null) {
			MenuLine = MenuObject.GetComponent<LineRenderer>();
			
			MenuObject = GameObject.Find("1");
			
			// The Rigidbody2D sits on the label object itself.
			MenuBody = MenuLine.GetComponent<Rigidbody2D>();
                
            MenuBody.velocity = Vector3.zero;
            MenuBody.angularVelocity = 0f;
			
			cirkelPosition = new Vector3(MenuObject.transform.position.x, MenuObject.transform.position.y, MenuObject.transform.position.z);
			
			// The target is clamped to x >= 0, so the label is pulled toward the right half even
			// when its node is to the left.
			if(cirkelPosition.x < 0f){
				cirkelPosition.x = 0f; // Forceer de a mount
			}
			      
            // The force is the offset from label to node, a spring with gain 1. Because velocity
            // was cleared just before, only this frame's force acts.
            MenuBody.AddForce(-MenuLine.transform.position + cirkelPosition, ForceMode2D.Force);
			
			

			if( MenuLine.transform.position.x < 0f){
				// A label past x = 0 moves 40% of the way back each frame and its z is set to 0; x
				// = -1 becomes -0.6.
				MenuLine.transform.position = Vector3.Lerp(MenuLine.transform.position, new Vector3(0f, MenuLine.transform.position.y , 0f), 0.4f);
			}
			
			// Draws the leader: point 2 at the node, point 1 just below the label origin, and
			// point 0 two units right of point 1, so an underline bends toward the node. The
			// LineRenderer must already hold three positions.
			MenuLine.SetPosition(2, MenuObject.transform.position);
			MenuLine.SetPosition(1, new Vector3(MenuLine.transform.position.x, MenuLine.transform.position.y - 0.6f, 0.1f));
			MenuLine.SetPosition(0, new Vector3(MenuLine.transform.position.x + 2f, MenuLine.transform.position.y - 0.6f, 0.1f));
		}
		
		// This label belongs to node "0" and was hidden in Start, so the block runs only once
		// something reactivates it.
		MenuObject = GameObject.Find("MenuSettings");
		if (MenuObject != null) {
			MenuLine = MenuObject.GetComponent<LineRenderer>();
			
			MenuObject = GameObject.Find("0");
			
			MenuBody = MenuLine.GetComponent<Rigidbody2D>();
                
            MenuBody.velocity = Vector3.zero;
            MenuBody.angularVelocity = 0f;
			
			cirkelPosition = new Vector3(MenuObject.transform.position.x, MenuObject.transform.position.y, MenuObject.transform.position.z);
			
			if(cirkelPosition.x < 0f){
				cirkelPosition.x = 0f; // Forceer de a mount
			}
			      
            MenuBody.AddForce(-MenuLine.transform.position + cirkelPosition, ForceMode2D.Force);
			
			

			if( MenuLine.transform.position.x < 0f){
				MenuLine.transform.position = Vector3.Lerp(MenuLine.transform.position, new Vector3(0f, MenuLine.transform.position.y , 0f), 0.4f);
			}
			
			MenuLine.SetPosition(2, MenuObject.transform.position);
			MenuLine.SetPosition(1, new Vector3(MenuLine.transform.position.x, MenuLine.transform.position.y - 0.6f, 0.1f));
			MenuLine.SetPosition(0, new Vector3(MenuLine.transform.position.x + 2f, MenuLine.transform.position.y - 0.6f, 0.1f));
		}
		
		MenuObject = GameObject.Find("MenuMedium");
		if (MenuObject != null) {
			MenuLine = MenuObject.GetComponent<LineRenderer>();
			
			MenuObject = GameObject.Find("2");
			
			MenuBody = MenuLine.GetComponent<Rigidbody2D>();
                
            MenuBody.velocity = Vector3.zero;
            MenuBody.angularVelocity = 0f;
			
			cirkelPosition = new Vector3(MenuObject.transform.position.x, MenuObject.transform.position.y, MenuObject.transform.position.z);
			
			if(cirkelPosition.x < 0f){
				cirkelPosition.x = 0f; // Forceer de a mount
			}
			      
            MenuBody.AddForce(-MenuLine.transform.position + cirkelPosition, ForceMode2D.Force);
			
			

			if( MenuLine.transform.position.x < 0f){
				MenuLine.transform.position = Vector3.Lerp(MenuLine.transform.position, new Vector3(0f, MenuLine.transform.position.y , 0f), 0.4f);
			}
			
			MenuLine.SetPosition(2, MenuObject.transform.position);
			MenuLine.SetPosition(1, new Vector3(MenuLine.transform.position.x, MenuLine.transform.position.y - 0.6f, 0.1f));
			MenuLine.SetPosition(0, new Vector3(MenuLine.transform.position.x + 2f, MenuLine.transform.position.y - 0.6f, 0.1f));
		}
		
		MenuObject = GameObject.Find("MenuHard");
		if (MenuObject != null) {
			MenuLine = MenuObject.GetComponent<LineRenderer>();
			
			MenuObject = GameObject.Find("3");
			
			MenuBody = MenuLine.GetComponent<Rigidbody2D>();
                
            MenuBody.velocity = Vector3.zero;
            MenuBody.angularVelocity = 0f;
			
			cirkelPosition = new Vector3(MenuObject.transform.position.x, MenuObject.transform.position.y, MenuObject.transform.position.z);
			
			if(cirkelPosition.x < 0f){
				cirkelPosition.x = 0f; // Forceer de a mount
			}
			      
            MenuBody.AddForce(-MenuLine.transform.position + cirkelPosition, ForceMode2D.Force);
			
			

			if( MenuLine.transform.position.x < 0f){
				MenuLine.transform.position = Vector3.Lerp(MenuLine.transform.position, new Vector3(0f, MenuLine.transform.position.y , 0f), 0.4f);
			}
			
			MenuLine.SetPosition(2, MenuObject.transform.position);
			MenuLine.SetPosition(1, new Vector3(MenuLine.transform.position.x, MenuLine.transform.position.y - 0.6f, 0.1f));
			MenuLine.SetPosition(0, new Vector3(MenuLine.transform.position.x + 2f, MenuLine.transform.position.y - 0.6f, 0.1f));
		}
		
		MenuObject = GameObject.Find("MenuReallyHard");
		if (MenuObject != null) {
			MenuLine = MenuObject.GetComponent<LineRenderer>();
			
			MenuObject = GameObject.Find("4");
			
			MenuBody = MenuLine.GetComponent<Rigidbody2D>();
                
            MenuBody.velocity = Vector3.zero;
            MenuBody.angularVelocity = 0f;
			
			cirkelPosition = new Vector3(MenuObject.transform.position.x, MenuObject.transform.position.y, MenuObject.transform.position.z);
			
			if(cirkelPosition.x < 0f){
				cirkelPosition.x = 0f; // Forceer de a mount
			}
			      
            MenuBody.AddForce(-MenuLine.transform.position + cirkelPosition, ForceMode2D.Force);
			
			

			// For this label the target is still clamped at 0, but the label itself may sit as far
			// left as x = -2 before it is pulled back.
			if( MenuLine.transform.position.x < -2f){
				MenuLine.transform.position = Vector3.Lerp(MenuLine.transform.position, new Vector3(-2f, MenuLine.transform.position.y , 0f), 0.4f);
			}
			
			MenuLine.SetPosition(2, MenuObject.transform.position);
			MenuLine.SetPosition(1, new Vector3(MenuLine.transform.position.x, MenuLine.transform.position.y - 0.6f, 0.1f));
			MenuLine.SetPosition(0, new Vector3(MenuLine.transform.position.x + 2f, MenuLine.transform.position.y - 0.6f, 0.1f));
		}
		
		MenuObject = GameObject.Find("MenuLife");
		if (MenuObject != null) {
			MenuLine = MenuObject.GetComponent<LineRenderer>();
			
			MenuObject = GameObject.Find("5");
			
			MenuBody = MenuLine.GetComponent<Rigidbody2D>();
                
            MenuBody.velocity = Vector3.zero;
            MenuBody.angularVelocity = 0f;
			
			cirkelPosition = new Vector3(MenuObject.transform.position.x, MenuObject.transform.position.y, MenuObject.transform.position.z);
			
			if(cirkelPosition.x < 0f){
				cirkelPosition.x = 0f; // Forceer de a mount
			}
			      
            MenuBody.AddForce(-MenuLine.transform.position + cirkelPosition, ForceMode2D.Force);
			
			

			if( MenuLine.transform.position.x < 0f){
				MenuLine.transform.position = Vector3.Lerp(MenuLine.transform.position, new Vector3(0f, MenuLine.transform.position.y , 0f), 0.4f);
			}
			
			MenuLine.SetPosition(2, MenuObject.transform.position);
			MenuLine.SetPosition(1, new Vector3(MenuLine.transform.position.x, MenuLine.transform.position.y - 0.6f, 0.1f));
			MenuLine.SetPosition(0, new Vector3(MenuLine.transform.position.x + 2f, MenuLine.transform.position.y - 0.6f, 0.1f));
		}
		
		MenuObject = GameObject.Find("MenuHowTo");
		if (MenuObject != null) {
			MenuLine = MenuObject.GetComponent<LineRenderer>();
			
			MenuObject = GameObject.Find("6");
			
			MenuBody = MenuLine.GetComponent<Rigidbody2D>();
                
            MenuBody.velocity = Vector3.zero;
            MenuBody.angularVelocity = 0f;
			
			cirkelPosition = new Vector3(MenuObject.transform.position.x, MenuObject.transform.position.y, MenuObject.transform.position.z);
			
			// For this label both the target clamp and the position floor are -2, and the pull
			// back uses a slower 30% lerp.
			if(cirkelPosition.x < -2f){
				cirkelPosition.x = -2f; // Forceer de a mount
			}
			      
            MenuBody.AddForce(-MenuLine.transform.position + cirkelPosition, ForceMode2D.Force);
			
			

			if( MenuLine.transform.position.x < -2f){
				MenuLine.transform.position = Vector3.Lerp(MenuLine.transform.position, new Vector3(-2f, MenuLine.transform.position.y , 0f), 0.3f);
			}
			
			MenuLine.SetPosition(2, MenuObject.transform.position);
			MenuLine.SetPosition(1, new Vector3(MenuLine.transform.position.x, MenuLine.transform.position.y - 0.6f, 0.1f));
			MenuLine.SetPosition(0, new Vector3(MenuLine.transform.position.x + 2f, MenuLine.transform.position.y - 0.6f, 0.1f));
		}
	}
}
