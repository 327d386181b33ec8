/*
 * Builds a random graph in the shared field g with nodes "0" to ncount-1 and edges labelled "x-y".
 * Generate seeds edges among the first four nodes, adds random edges until ecount or 100 passes,
 * then links each node that has no GetNodesTo result, returning false for out-of-range counts.
 */
using UnityEngine;
using System.Linq;

namespace Graphs{
	public static class GraphStr {
		public static Graph<string, string> g;
		public static bool Generate(int ncount, int ecount)
		{
			if(ncount<4 || ecount<5) return false;
			
			// A full graph has n(n-1)/2 edges, so ncount 4 gives 6 and ecount must be 5.
			int maxcount = ncount*(ncount-1)/2;
			if(maxcount<=ecount) return false;
			
			g = new Graph<string,string>(false, false);
			g.Add("0");
			
			for(int k=1;k<ncount;k++)
			{
				g.Add(System.Convert.ToString(k));
			}
			
			float r=2.0f;
			float r2=3.1f;
			
			// A value from 0 to 5 exceeds 2 about three times in five.
			if(Random.Range(0.0f,5.0f)>r)
				g.AddEdge("0","1", "0-1");
			if(Random.Range(0.0f,5.0f)>r)
				g.AddEdge("0","2", "0-2");
			if(Random.Range(0.0f,5.0f)>r)
				g.AddEdge("0","3", "0-3");
				
			if(Random.Range(0.0f,5.0f)>r)
				g.AddEdge("1","2", "1-2");
			if(Random.Range(0.0f,5.0f)>r)
				g.AddEdge("1","3", "1-3");
			if(Random.Range(0.0f,5.0f)>r)
				g.AddEdge("2","3", "2-3");
			
			int cecount = g.Edges.Count();
			int trys=0;
			while(cecount<ecount && (++trys<100))
			{
				foreach(string x in g.Nodes)
				{
					foreach(string y in g.GetUnconectedNodes(x))
					{
						// Threshold 3.1 links each candidate pair about 38 percent of the time.
						if(Random.Range(0.0f,5.0f)>r2)
						{
							g.AddEdge(x,y, System.Convert.ToString(x) + "-" + System.Convert.ToString(y));
							cecount++;
							if(cecount>=ecount) break;
						}
					}
					if(cecount>=ecount) break;
				}
			}
			
			foreach(string x in g.Nodes)
			{
				if(g.GetNodesTo(x).Count()==0)
				{
					var usns = g.GetUnconectedNodes(x).ToList();
					int tor = Random.Range(0,usns.Count);
					if(usns[tor] == x)
					{
						g.AddEdge("1", x,  "1-" + System.Convert.ToString(x));
					}
					else
					{
						g.AddEdge(usns[tor],x, System.Convert.ToString(usns[tor])+"-" + System.Convert.ToString(x));
					}
						
				}
			}
			
			return true;
		}
	}
}
