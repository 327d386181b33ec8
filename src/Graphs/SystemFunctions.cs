using UnityEngine;
using System.Collections;
using System;
using Graphs;
using System.Linq;
using System.Collections.Generic;


/*
 * Интерфейс таймера
 * 
 */
public class Timer
{
	public static IEnumerator Start(float duration, Action callback)		
	{
		return Start(duration, false, callback);
	}

	public static IEnumerator Start(float duration, bool repeat, Action callback)
	{
		do
		{
			// WaitForSeconds follows scaled time, so Time.timeScale stretches the delay; with
			// repeat set the coroutine never ends until stopped.
			yield return new WaitForSeconds(duration);
			if(callback != null)
				callback();
		}
		while(repeat);
	}

	public static IEnumerator StartRealtime(float time, Action callback)
	{
		var start = Time.realtimeSinceStartup;
		// realtimeSinceStartup is not affected by Time.timeScale, so this delay still runs when
		// the game is paused; it checks once per frame.
		while(Time.realtimeSinceStartup < start + time)
			yield return null;

		if(callback != null)
			callback();
	}

	public static IEnumerator NextFrame(Action callback)
	{
		// The callback runs after this frame has finished rendering, not at the start of the next
		// one.
		yield return new WaitForEndOfFrame();
		if(callback != null)
			callback();
	}
}


namespace Graphs
{
	//класс ребра графа
	[Serializable]
	public struct Edge<T, E> where T : IEquatable<T>
	{
		private E data;
		private T start;
		private T end;

		internal Edge(T start, T end, E data)
		{
			this.start = start;
			this.end = end;
			this.data = data;
		}

		//данные с ребра 
		public E Data { get { return data; } set { data = value; } }
		public T Start { get { return start; } } //начало ребра
		public T End { get { return end; } } 	//конец ребра

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var e = (Edge<T, E>)obj;

			// Equality looks only at the endpoints and ignores Data, so two edges with the same
			// start and end but different data are equal.
			return (start == null ? false : e.start.Equals(start)) && (end == null ? false : e.end.Equals(end));
		}

		public override int GetHashCode()
		{
			// XOR makes the hash symmetric, so (a, b) and (b, a) hash the same, which fits
			// undirected lookups.
			return (start == null ? 0 : start.GetHashCode()) ^ (end == null ? 0 : end.GetHashCode());
		}
	}

	//обёртка для пары: вершина - цвет (для раскраски)
	[Serializable]
	public struct ColorNode<T>
	{
		private T node; //вершина
		private int color; //цвет

		internal ColorNode(T n, int c)
		{
			node = n;
			color = c;
		}

		public T Node { get { return node; } }
		public int Color { get { return color; } set { color = value; } }
	}

	//класс графа (2 шаблонных типа: T - класс для вершины, E - для ребра)
	[Serializable]
	public class Graph<T, E> : IEnumerable<T>, ICollection<T> where T : IEquatable<T>
	{
		private readonly bool isDirected;
		private readonly bool allowsReflexivity;

		private List<T> nodes = new List<T>();
		private List<Edge<T, E>> edges = new List<Edge<T, E>>();
		private List<ColorNode<T>> colors = new List<ColorNode<T>>();
		private List<ColorNode<T>> colorsuser = new List<ColorNode<T>>();

		private bool isColored = false;
		private int chromatic = 0;
		
		public Graph(bool directed, bool allowsReflexivity)
		{
			this.isDirected = directed;
			this.allowsReflexivity = allowsReflexivity;
		}

		public Graph(bool directed) : this(directed, true) { }
		public Graph() : this(true, true) { }

		IEnumerator IEnumerable.GetEnumerator()
		{
			return nodes.GetEnumerator();
		}


		public bool IsDirected { get { return this.isDirected; } } //направленный ли граф
		public bool AllowsReflexivity { get { return this.allowsReflexivity; } }  //если true = граф допускает ребра вида А - А
		public int ChromaticNumber { get { return this.chromatic;} } //хроматическое число

		//все вершины
		public IEnumerable<T> Nodes
		{
			get
			{
				foreach (var node in this.nodes)
				{
					yield return node;
				}
			}
		}

		//вершины с цветами
		public IEnumerable<ColorNode<T>> Colors
		{
			get {
				foreach (var color in this.colors)
				{
					yield return color;
				}
			}
		}

		//вершины с цветами, определенные пользователем
		public IEnumerable<ColorNode<T>> ColorsUser
		{
			get
			{
				foreach (var color in this.colorsuser)
				{
					yield return color;
				}
			}
		}

		//ребра графа
		public IEnumerable<Edge<T, E>> Edges
		{
			get
			{
				foreach (var e in this.edges)
				{
					yield return e;
				}
			}
		}

		//ребро по значению его данных
		public Edge<T, E> GetEdge(E edge)
		{
			// First throws InvalidOperationException when no edge carries this data; with several
			// matches the earliest added one is returned.
			return edges.Where(e => e.Data.Equals(edge)).First();
		}
	
		//получить вершины по цвету
		public IEnumerable<T> GetColoredNodesByColor(int color)
		{
			foreach (var cn in this.colors)
			{
				if (cn.Color == color)
				{
					yield return cn.Node;
				}
			}
		}

		//получить вершины по пользовательскому цвету
		public IEnumerable<T> GetColoredNodesByColorUser(int color)
		{
			foreach (var cn in this.colorsuser)
			{
				if (cn.Color == color)
				{
					yield return cn.Node;
				}
			}
		}

		//получить обертки по цвету
		public IEnumerable<ColorNode<T>> GetColorsByColor(int color)
		{
			foreach (var cn in this.colors)
			{
				if (cn.Color == color)
				{
					yield return cn;
				}
			}
		}

		//получить обертки по пользовательскому цвету
		public IEnumerable<ColorNode<T>> GetColorsByColorUser(int color)
		{
			foreach (var cn in this.colorsuser)
			{
				if (cn.Color == color)
				{
					yield return cn;
				}
			}
		}

		//установить цвет вершины
		public void setColor(T node, int color)
		{
			// Replaced by index because list elements are struct copies; First throws
			// InvalidOperationException for a node not in the graph.
			this.colors[colors.IndexOf(this.colors.Where(n => n.Node.Equals(node)).First())] = new ColorNode<T>(node, color);
		}

		//получить цвет вершины
		public int getColor(T node)
		{
			return this.colors.Where(n => n.Node.Equals(node)).First().Color;
		}

		//установить цвет, зафиксированный пользователем для вершины
		public T setColorUser(T node, int color)
		{
			//если цвет !0
			if (color > 0)
			{
				// In a directed graph both in- and out-neighbours are checked. Color 0 clears the
				// choice and is never checked for clashes.
				foreach (var n in this.GetNodesTo(node)) //прибегаем от каждого связанного с ним узла
				{
					//если цвет n совпадет с color, то, значит, ошибка - вернем эту вершину
					if (this.getColorUser(n) == color)
					{
						// Returning the clashing neighbour instead of node tells the caller the
						// color was refused; a return equal to node means it was set.
						return n;
					}
				}
			}
			
			//если никакая вершина не совпала цветом - установим цвет
			this.colorsuser[colorsuser.IndexOf(this.colorsuser.Where(n => n.Node.Equals(node)).First())] = new ColorNode<T>(node, color);
			return node;
		}

		//получить цвет, установленный пользователем для вершины
		public int getColorUser(T node)
		{
			return this.colorsuser.Where(n => n.Node.Equals(node)).First().Color;
		}


		//реализация раскрашиващего алгоритма
		public int Coloring()
		{
			//если не требуется раскрашивать
			if (this.isColored)
			{
				return this.chromatic;
			}

			//сбрасываем цвета прошлой раскраски
			for (int c = 0; c < this.colors.Count (); c++) {
				this.colors [c] = new ColorNode<T> (this.colors [c].Node, 0);
			}

			//100 раз используем жадный алгоритм
			int LowCount = 100; //LowCount - минимальное количество цветов, при раскраске за 100 итераций
			System.Random r = new System.Random ();
			for (int el = 0; el < 100; el++) {

				int maxColorCount = 1; //наибольший цвет цвет

				//жадный алгоритм
				while (this.GetColoredNodesByColor (0).Count() > 0) {
					//box - нераскрашенные вершины
					List<ColorNode<T>>box = this.GetColorsByColor (0).ToList();

					//определяем рандомный нераскрашенный узел
					int randomNode = r.Next (0, box.Count);

					//по умолчанию самый первый цвет присвоим первому узлу
					bool result = false;
					int i = 1;

					// On a clash i goes up and the neighbour scan starts again from the first
					// neighbour, so the loop ends with the smallest color that no neighbour has.
					while (!result) {
						bool resultFor = true;
						//в цикле ищем совпадение по цвету связанных узлов
						foreach (var c in this.GetNodesTo(box[randomNode].Node).ToList()) {
							if (this.getColor (c) == i) {
								resultFor = false; //если нашлось - нельзя присвоить этот цвет
								i++; //меняем цвет на другой
								break; //выходим из поиска по цвету "я"
							}
						}

						//проверку прошли - нашли цвет, потом выходим из цикла
						if (resultFor) {
							this.colors [colors.IndexOf(box[randomNode])] = new ColorNode<T> (box [randomNode].Node, i);
							result = true;

							//если цвет, присвоения вершинре, больше текущего НАИБОЛЬШЕГО - изменим НАИБОЛЬШИЙ
							if (i > maxColorCount) {
								maxColorCount = i;
							}
						}
					}
						
				}

				//если за 100 итераций жадного алгоритма мыполучили минимум цветов
				//меняем LowCount на текущее меньшее значение
				if (LowCount > maxColorCount) {
					LowCount = maxColorCount;
				}

				//жадный алгоритм закончил работу - вернем всем узлам 0 цвет
				for (int c = 0; c < this.colors.Count (); c++) {
					// Each random pass leaves every node at 0, so the next pass and the second
					// algorithm start uncolored.
					this.colors [c] = new ColorNode<T> (this.colors [c].Node, 0);
				}
			}

			int newColorCount = LowCount;


			//возвращаем всем узлам 0 цвет перед выполнением второго алгоритма
			for (int c = 0; c < this.colors.Count (); c++) {
				this.colors [c] = new ColorNode<T> (this.colors [c].Node, 0);
			}
			// Sorting by descending degree changes the order of the colors list for good; Colors
			// and the by-color queries return nodes in this order from now on.
			this.colors = colors.OrderByDescending (i => GetDegree (i)).ToList ();

			//второй раскрашивающий алгоритм
			int secondColorCount = 1; //наибольший цвет во втором алгоритме
			int count = 1;

			//ставим первый цвет первому узлу
			for (int i = 0; i < this.colors.Count (); i++) {
				ColorNode<T> n = this.colors [i];
				bool result = false;
				count = 1;
				while (!result) {
					bool resultFor = true;
					//ищем совпадения
					foreach (var c in this.GetNodesTo(n.Node).ToList()) {
						if (this.getColor (c) == count) {
							resultFor = false;
							count++;
							break;
						}
					}

					//проверку прошли - нашли цвет, потом выходим из цикла
					if (resultFor) {
						this.colors [i] = new ColorNode<T> (this.colors [i].Node, count);
						result = true;
						if (count > secondColorCount) {
							secondColorCount = count;
						}
					}
				}

			}

			//возвращаем всем узлам 0 цвет перед выполнением третьего алгоритма
			for (int c = 0; c < this.colors.Count (); c++) {
				this.colors [c] = new ColorNode<T> (this.colors [c].Node, 0);
			}

			int newCount = 1;


			//третий алгоритм
			for (int i = 0; i < this.colors.Count; i++) {
				
				//раскрасили вершину?
				if (this.colors [i].Color == 0) { 
					//если нет, ставим ей новый цвет
					this.colors [i] = new ColorNode<T> (this.colors [i].Node, newCount);
				}

				//для этой вершины находим свободные, несвязанные с ней
				foreach (var c in this.GetUnconectedNodes (this.colors [i].Node).ToList()) {
					ColorNode<T> n = new ColorNode<T> (c, 0);
					// ColorNode is a struct, so IndexOf compares both node and color; this finds c
					// only while c is still uncolored (color 0), and -1 means c already has a
					// color.
					int numIndex = this.colors.IndexOf (n);
					if (numIndex > -1) { //если такие найдем
						bool fl = true;
						//и среди связанных с ней вершин ни одна не раскрашина в цвет newCount
						foreach (var cInside in this.GetNodesTo(c).ToList()) {
							ColorNode<T> nInside = new ColorNode<T> (cInside, newCount);
							// This is a match only if neighbour cInside currently has exactly
							// color newCount, so fl turns false when giving c that color would
							// clash.
							int numIndexInside = this.colors.IndexOf (nInside);
							if (numIndexInside > -1) {
								fl = false;
								break;
							}
						}

						//то изменяем цвет свободной несвязанной вершины на newCount
						if (fl) {
							this.colors [numIndex] = new ColorNode<T> (this.colors [numIndex].Node, newCount);
						}
					}
				}

				//для вершин без цвета, переберем несвязанные с ними вершины
				foreach (var c in this.GetColorsByColor(0).ToList()) {
					bool fl = true;
					foreach (var cInside in this.GetNodesTo(c.Node).ToList()) {
						ColorNode<T> nInside = new ColorNode<T> (cInside, newCount);
						int numIndexInside = this.colors.IndexOf (nInside);
						if (numIndexInside > -1) {
							fl = false;
							break;
						}
					}
					if (fl) {
						
						this.colors [this.colors.IndexOf(c)] = new ColorNode<T> (c.Node, newCount);
					}
				}

				//если безцветных вершин нет - выходи
				if (this.GetColoredNodesByColor (0).ToList().Count == 0) {
					// Leaving here skips the newCount increment, so newCount equals the number of
					// colors the third pass used.
					break;
				}

				//меняем цвета у вершин, с newCount на меньший
				if (newCount > 1) {
					foreach (var cc in this.GetColorsByColor(newCount).ToList()) {
						for (int j = 1; j < newCount; j++) {
							bool fl = true;
							foreach (var cInside in this.GetNodesTo(cc.Node).ToList()) {
								ColorNode<T> nInside = new ColorNode<T> (cInside, j);
								int numIndexInside = this.colors.IndexOf (nInside);
								if (numIndexInside > -1) {
									fl = false;
									break;
								}
							}
							if (fl) {
								this.colors [this.colors.IndexOf(cc)] = new ColorNode<T> (cc.Node, j);
								break;
							}
						}
					}
				}
				newCount++;
			}


			this.isColored = true; //hasColored
			// The result is the smallest count among the three passes, but the colors list keeps
			// the third pass's assignment, not necessarily the one behind this number.
			this.chromatic = Math.Min(Math.Min(secondColorCount, newColorCount), newCount); //спецификация - определяем наименьшее количество цветов

			return this.chromatic;
		}


		//получить вершины, не связанные с node
		public IEnumerable<T> GetUnconectedNodes(T node)
		{
			// Except also removes duplicates; in a directed graph only out-neighbours are left
			// out, so a node with only an edge into node counts as unconnected.
			var a = this.nodes.Except(this.GetNodesFrom(node)).ToList();
			a.Remove(node);
			return a;
		}


		//добавить вершину
		public void Add(T node)
		{
			if (this.nodes.Contains(node))
			{
				throw new ArgumentException("The specified node is already in the graph");
			}
			this.nodes.Add(node);
			// colors and colorsuser always hold exactly one entry per node, starting at color 0;
			// Remove and Clear keep them in step with nodes.
			this.colors.Add(new ColorNode<T>(node, 0)); //сразу добавим оболочку этой вершины
			this.isColored = false; //и сразу укажем, что граф можно перекрасить
			this.colorsuser.Add(new ColorNode<T>(node, 0));
		}


		//добавить ребро
		public void AddEdge(T start, T end, E data)
		{
			// A reflexive edge is refused before the node checks, so it fails even when the node
			// is missing from the graph.
			if (!this.allowsReflexivity && start.Equals(end))
			{
				throw new ArgumentException("Reflexivity is not allowed");
			}
			if (!this.nodes.Contains(start))
			{
				throw new ArgumentException("The start node is not in the graph");
			}
			if (!this.nodes.Contains(end))
			{
				throw new ArgumentException("The end node is not in the graph");
			}

			//если уже есть такое ребро в графе - не добавляем
			if (this.ContainsEdge(start, end))
			{
				throw new ArgumentException("The edge is already in the graph");
			}

			this.edges.Add(new Edge<T, E>(start, end, data));
			this.isColored = false; //сразу укажем, что граф можно перекрасить
		}


		//существует ли ребро между start и end
		public bool ContainsEdge(T start, T end)
		{
			if (this.isDirected) //для ориентированного графа
			{
				foreach (var e in this.edges)
				{
					if (!e.Start.Equals(start))
						continue;

					if (!e.End.Equals(end))
						continue;

					return true;
				}
			}
			else //для неориентированного графа
			{
				foreach (var e in this.edges)
				{
					// In an undirected graph an edge matches if both of its endpoints lie in
					// {start, end}, whatever their direction.
					if (!e.Start.Equals(start) && !e.Start.Equals(end))
					{
						continue;
					}

					if (!e.End.Equals(start) && !e.End.Equals(end))
					{
						continue;
					}

					if (start.Equals(end))
					{
						return true;
					}

					// For a query (a, b) a self-loop (a, a) gets past both checks above, so
					// self-loops are skipped unless start equals end.
					if (!e.Start.Equals(e.End))
					{
						return true;
					}
				}
			}

			return false;
		}


		//удаление ребра
		public bool RemoveEdge(T start, T end)
		{
			for (int i = this.edges.Count - 1; i >= 0; i--)
			{
				// Only the last matching edge is removed; in an undirected graph the reversed
				// direction matches as well.
				if (this.edges[i].Start.Equals(start) && this.edges[i].End.Equals(end))
				{
					this.edges.RemoveAt(i);
					this.isColored = false;
					return true;
				}

				if (!this.isDirected)
				{
					if (this.edges[i].End.Equals(start) && this.edges[i].Start.Equals(end))
					{
						this.edges.RemoveAt(i);
						this.isColored = false;
						return true;
					}
				}
			}
			return false;
		}


		//ребра, выходящие из start (для неориентированного графа - все ребра, связанные с start)
		public IEnumerable<Edge<T, E>> GetEdgesFrom(T start)
		{
			foreach (var e in this.edges)
			{
				if (e.Start.Equals(start))
				{
					yield return e;
				}
				else
				{
					// The else branch means a self-loop is yielded once, not twice.
					if (!this.isDirected)
					{
						if (e.End.Equals(start))
						{
							yield return e;
						}
					}
				}
			}
		}


		//ребра, входящие в end (для неориентированного графа - все ребра, связанные с end)
		public IEnumerable<Edge<T, E>> GetEdgesTo(T end)
		{
			foreach (var e in this.edges)
			{
				if (e.End.Equals(end))
				{
					yield return e;
				}
				else
				{
					if (!this.isDirected)
					{
						if (e.Start.Equals(end))
						{
							yield return e;
						}
					}
				}
			}
		}


		//кол-во ребер
		public int GetDegree(T node)
		{
			// A directed graph counts in- and out-edges, so a self-loop counts twice there and
			// once in an undirected graph.
			int degree = this.GetEdgesTo(node).ToList().Count;
			if (this.isDirected)
			{
				degree += this.GetEdgesFrom(node).ToList().Count;
			}
			return degree;
		}

		//вернуть количество ребер, исходящих и входящих из/в вершину
		public int GetDegree(ColorNode<T> cnode)
		{
			T node = cnode.Node;
			int degree = this.GetEdgesTo(node).ToList().Count;
			if (this.isDirected)
			{
				degree += this.GetEdgesFrom(node).ToList().Count;
			}
			return degree;
		}


		//связного от...
		public IEnumerable<T> GetNodesFrom(T node)
		{
			if (this.isDirected)
			{
				//если граф направленный - вернем все вершины, к которым от node построены ребра
				foreach (var e in this.GetEdgesFrom(node))
				{
					yield return e.End;
				}
			}
			else
			{
				//иначе, прибегаем, к каждому ребру, связанному от node. И возвращаем вершину, не равную node
				foreach (var e in this.GetEdgesFrom(node))
				{
					// A self-loop yields node itself once.
					if (e.Start.Equals(e.End))
					{
						yield return node; //ребро замкнуто
					}
					else
					{
						if (e.Start.Equals(node))
						{
							yield return e.End; //в конец ребра
						}
						if (e.End.Equals(node))
						{
							yield return e.Start; //в начало ребра
						}
					}
				}
			}
		}

		//все вершины, связанные с node
		public IEnumerable<T> GetNodesTo(T node)
		{
			// In a directed graph both in- and out-neighbours are returned, so a node joined both
			// ways appears twice.
			if (this.isDirected)
			{
				foreach (var e in this.GetEdgesFrom(node))
				{
					yield return e.End;
				}
				foreach (var e in this.GetEdgesTo(node))
				{
					yield return e.Start;
				}
			}
			else
			{
				foreach (var e in this.GetEdgesFrom(node))
				{
					if (e.Start.Equals(e.End))
					{
						yield return node;
					}
					else
					{
						if (e.Start.Equals(node))
						{
							yield return e.End;
						}
						if (e.End.Equals(node))
						{
							yield return e.Start;
						}
					}
				}
			}
		}


		//очистить граф
		public void Clear()
		{
			this.nodes.Clear();
			this.edges.Clear();
			this.colors.Clear();
			this.colorsuser.Clear();
			this.isColored = false;
		}

		//содержится ли вершина в графе
		public bool Contains(T node)
		{
			return this.nodes.Contains(node);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			// Graph does not support copying to an array; ICollection consumers that call CopyTo
			// get NotSupportedException.
			throw new NotSupportedException("CopyTo(T[],int) is not supported on Graph<T,E>");
		}

		//кол-во вершин
		public int Count
		{
			get { return this.nodes.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		//удаление вершины node
		public bool Remove(T node)
		{
			//проверка, есть ли эта вершина в графе
			if (!this.nodes.Remove(node))
			{
				return false;
			}

			//прибегаем к каждому ребру и удляем те, в которых есть node
			for (int i = this.edges.Count - 1; i >= 0; i--)
			{
				if (this.edges[i].Start.Equals(node) || this.edges[i].End.Equals(node))
				{
					this.edges.RemoveAt(i);
				}
			}
			this.colors.RemoveAll(c => c.Node.Equals(node));
			this.colorsuser.RemoveAll(c => c.Node.Equals(node));
			this.isColored = false;

			return true;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return nodes.GetEnumerator();
		}

	}

	//обертка для графа - данные ребра имеют тип Object
	public class Graph<T> : Graph<T, System.Object> where T : IEquatable<T>
	{
		public Graph(bool directed, bool allowsReflexivity) : base(directed, allowsReflexivity) { }
		public Graph(bool directed) : base(directed) { }
		public Graph() : base() { }

		public void AddEdge(T start, T end)
		{
			// Edge data is always null for this overload.
			this.AddEdge(start, end, null);
		}
	}


	
}
