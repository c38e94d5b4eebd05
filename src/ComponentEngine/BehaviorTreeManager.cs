/*
 * Loads behavior trees from xml files, turns each element into a BTNode and caches each built tree
 * by file name. A table file maps each action name to a 1-based id and an expected parameter
 * count. Build reads that table lazily on first use. ComputeParms uses it to turn a node's script
 * text into a behavior id, a node id, and numeric and string parameters. Cooldown and decorator
 * nodes get ids counting up from 100000, keeping their gate state apart. GetBT returns the cached
 * tree or builds it, and FreeBT frees and forgets all of them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Globalization;

namespace  ComponentEngine
{
	/// <summary>
	/// One tree node as filled by ReadXmlNode and ComputeParms. parent links upward, and nodes
	/// lists the children in xml order.
	/// </summary>
	public class BTNode
	{
		public int id;
		public EBehaviorNodeType type;

		public BTNode parent;
		public List<BTNode> nodes;

		public int behaviorID;
		/// <summary>
		/// For a probableselector this is the sum of its children's weights. For a hybirdparallel
		/// it is the xml weight, used as the minimum number of successes.
		/// </summary>
		public int weight;
		/// <summary>
		/// CD = 时间戳 ,时间
		/// </summary>
		public float cdTime;
		/// <summary>
		/// 执行次数 ： -1 或 X ,n :1...
		/// </summary>
		public int iCounterTime;

		/// <summary>
		/// Numeric and quoted string arguments from the node's script text, each kept in the order
		/// written.
		/// </summary>
		public double[] parmV;
		public string[] parmStr;

		public string behaviorName;
	}

	/// <summary>
	/// Builds and caches behavior trees loaded from xml
	/// </summary>
	public class BehaviorTreeManager
    {
        // key: xml file name, Value: BehavierTree
        private Dictionary<string, BehaviorTree> allBehaviorTree;

		// key: action name , Value: action id
		private Dictionary<string, int> interfaceTable;
		/// <summary>
		/// Expected parameter count per action name, read from the second column of the table.
		/// </summary>
		private Dictionary<string, int> paramTable;

		private BTInterface bti;
		private bool isReadTable = false;

        public BehaviorTreeManager()
        {
			allBehaviorTree = new Dictionary<string, BehaviorTree>();
			interfaceTable = new Dictionary<string, int>();
			paramTable = new Dictionary<string, int>();
			bti = new BTInterface();
		}

		#region Init config
		/// <summary>
		/// Each row is name|count. Ids follow row order starting at 1. A repeated name is skipped
		/// before the id is taken, so it leaves no gap.
		/// </summary>
		public void ReadInterfaceTable()
        {
			string path = Resource.S_DIR + "bt/" + "bt_interface.ini";
			StreamReader reader = new StreamReader(path);

			if (reader != null)
			{
				int index = 1;
				string row = null;
			
				while ((row = reader.ReadLine()) != null)
			    {
					try
					{
						string[] s = row.Split('|');
						if (interfaceTable.ContainsKey(s[0]))
						{
							continue;
						}
						interfaceTable.Add(s[0],index++);
						paramTable.Add(s[0],int.Parse(s[1]));
					}
					catch(Exception exp)
					{
						// A failing row is logged and reading goes on with the next one.
						Debuger.Log(exp.ToString());
					}
				}
				reader.Close();
				reader = null;
			}
			// Set even if some rows failed, so Build does not read the table again.
			isReadTable = true;
		}
		#endregion

		public static float LIMIT_TIME = 0.3f;



		#region BUILD
		private BehaviorTree Build(string name)
        {
			if (!isReadTable)
			{
				ReadInterfaceTable();
			}
			if (name == null || name == string.Empty)
			{
				return null;
			}
			// Every tree shares the one BTInterface as its leaf callback.
			BehaviorTree behaviorTree = new BehaviorTree(bti);
			// Start of the ids handed to cooldown and decorator nodes. It restarts for each file,
			// so those ids are unique only within one tree.
			int temp_id = 100000;
			
			BTNode bt = new BTNode();
			behaviorTree.SetRoot(bt);


			try
			{
				string path = Resource.S_DIR + "/bt/" + name;
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, loading does not fetch external entities or DTDs.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(path);
				// The document root must be an element named Node; its children become the root
				// BTNode's children.
				XmlNodeList nodeList = xmlDoc.SelectSingleNode("Node").ChildNodes;
				ReadXmlNode(bt, nodeList, ref temp_id);
				// Only a tree that loaded without an exception is cached. On failure the error is
				// logged, null is returned, and the next GetBT tries the file again.
				allBehaviorTree[name] = behaviorTree;
				xmlDoc = null;
				return behaviorTree;
			}
			catch (Exception exp)
			{
				Debuger.LogError(exp.ToString());
				return null;
			}
		}
		#endregion
        #region Parse config
		private int ReadXmlNode(BTNode parent, XmlNodeList nodeList, ref int temp_id)
		{
            // Returns the sum of the weight attributes of the direct children, counting 0 for a
            // missing weight.
            int totalWeight = 0;
			if (nodeList == null) 
			{
				return totalWeight;
			}
			parent.nodes = new List<BTNode>();
			foreach(XmlNode node in nodeList) 
			{
				XmlElement xmlElement = (XmlElement)node;
				int id = int.Parse(xmlElement.GetAttribute("id"));
				EBehaviorNodeType type = GetType(xmlElement.GetAttribute("type"));
                int weight = 0;
                string temp = xmlElement.GetAttribute("weight");
                if (temp != null && temp != string.Empty)
                {
                    weight = int.Parse(temp);
                }
                
				BTNode bt = new BTNode();
				bt.id = id;
				bt.type = type;
                bt.weight = weight;
				bt.parent = parent;
				bt.behaviorName = xmlElement.GetAttribute("script");
                totalWeight += bt.weight;
				// Cooldown and decorator nodes replace the xml id with the next temp id, and read
				// cd (seconds, invariant culture) or count.
				if (type == EBehaviorNodeType.Cooldown)
				{
					bt.id = temp_id;
					bt.cdTime = float.Parse(xmlElement.GetAttribute("cd"), CultureInfo.InvariantCulture);
					temp_id++;
				}
				else if (type == EBehaviorNodeType.Decorate)
				{
					bt.id = temp_id;
					bt.iCounterTime = int.Parse(xmlElement.GetAttribute("count"));
					temp_id++;
				}
				// Runs after the id is set, so a script's first argument overrides any id given
				// above.
				this.ComputeParms(ref bt,xmlElement.GetAttribute("compile_script"));
				parent.nodes.Add(bt);
                if (bt.type == EBehaviorNodeType.SelectWeight)
                {
                    // A probableselector's weight becomes the sum of its children's weights:
                    // children weighted 2, 3 and 5 give 10. Its own xml weight was already added
                    // to this level's total above.
                    bt.weight = ReadXmlNode(bt, node.ChildNodes, ref temp_id);
                }
                else
                {
				    ReadXmlNode(bt, node.ChildNodes, ref temp_id);
                }
			}
            return totalWeight;
		}
        #endregion

		//CREATE BT
        public BehaviorTree GetBT(string name)
        {
			if (name == null || name == string.Empty)
			{
				return null;
			}
			if (allBehaviorTree.ContainsKey(name))
			{
				return allBehaviorTree[name];
			}
			return Build(name);
		}

		//DELETE BT
		public void FreeBT()
		{
			// Each tree's nodes are freed and the cache is emptied. The next GetBT for a name
			// builds a fresh tree with fresh counters and cooldowns.
			foreach (BehaviorTree bt in allBehaviorTree.Values)
			{
				bt.Free();
			}
			allBehaviorTree.Clear();
		}

		#region Parse

		EBehaviorNodeType GetType(string s)
		{
			// Matching is exact and case-sensitive. Anything unmatched, including an empty
			// attribute, returns Root. Both condition and action become Action leaves.
			EBehaviorNodeType temp_type = EBehaviorNodeType.Root;
			if (s == null)
			{
				return temp_type;
			}
			if (s.Equals("selector"))
			{
				temp_type = EBehaviorNodeType.Select;
			}
			else if (s.Equals("randomselector"))
			{
				temp_type = EBehaviorNodeType.SelectRandom;
			}
			else if (s.Equals("probableselector"))
			{
				temp_type = EBehaviorNodeType.SelectWeight;
			}
			else if (s.Equals("sequence"))
			{
				temp_type = EBehaviorNodeType.Sequence;
			}
			else if (s.Equals("randomsequence"))
			{
				temp_type = EBehaviorNodeType.SequenceRandom;
			}
			else if (s.Equals("parallel"))
			{
				temp_type = EBehaviorNodeType.Parallel;
			}
			else if (s.Equals("strictparallel"))
			{
				temp_type = EBehaviorNodeType.ParallelAllTrue;
			}
			else if (s.Equals("hybirdparallel"))
			{
				temp_type = EBehaviorNodeType.ParallelWeight;
			}
			else if (s.Equals("decorator"))
			{
				temp_type = EBehaviorNodeType.Decorate;
			}
			else if (s.Equals("cooldown"))
			{
				temp_type = EBehaviorNodeType.Cooldown;
			}
			else if (s.Equals("condition") || s.Equals("action"))
			{
				temp_type = EBehaviorNodeType.Action;
			}
			return temp_type;
		}

		/// <summary>
		/// Parses text shaped like name(id,arg,...). For Move(5,1.5,"a",range=3) with Move in the
		/// table, behaviorID comes from the table, id becomes 5, parmV is [1.5, 3] and parmStr is
		/// ["a"]. A key=value argument keeps only the value, and quoted values lose their first and
		/// last character. Empty arguments are skipped. A name missing from the table leaves the
		/// node unchanged.
		/// </summary>
		void ComputeParms(ref BTNode node,string compile_script)
		{
			if (compile_script == null || compile_script == string.Empty)
			{
				return;
			}
			int limitParamCount = 0;
			string[] compile = compile_script.Split('(');
			if (compile != null)
			{
				if (interfaceTable.ContainsKey(compile[0]))
				{
					node.behaviorID = interfaceTable[compile[0]];
					limitParamCount = paramTable[compile[0]];
					
					string temp = compile[1];
					int len = temp.LastIndexOf(")");
					
					string last = temp.Substring(0,len);
					string[] all_parm = last.Split(',');
					if(all_parm != null && all_parm.Length > 0)
					{
						node.id = int.Parse(all_parm[0]);
						int vLen = 0;
						int strLen = 0;
						// The first pass only counts, to size the two arrays; an argument
						// containing a quote counts as a string.
						for (int i = 1; i < all_parm.Length; i++)
						{
							if (all_parm[i] == string.Empty)
							{
								continue;
							}
							if (all_parm[i].Contains("\""))
							{
								strLen ++;
							}
							else
							{
								vLen++;
							}
						}
						node.parmV = new Double[vLen];
						node.parmStr = new string[strLen];
						vLen = 0;
						strLen = 0;
						for (int i = 1; i < all_parm.Length; i++)
						{
							if (all_parm[i] == string.Empty)
							{
								continue;
							}
							if (all_parm[i].Contains("="))
							{
								string[] e = all_parm[i].Split('='); 
								if (e[1].Contains("\""))
								{
									node.parmStr[strLen++] = e[1].Substring(1,e[1].Length - 2);
								}
								else
								{
									node.parmV[vLen++] = Convert.ToDouble(e[1], CultureInfo.InvariantCulture);
								}
								e = null;
							}
							else if (all_parm[i].Contains("\""))
							{
								node.parmStr[strLen++] = all_parm[i].Substring(1,all_parm[i].Length - 2); 
							}
							else
							{
								node.parmV[vLen++] = Convert.ToDouble(all_parm[i], CultureInfo.InvariantCulture);
							}
						}
						
						
					}
				}
			}
			// When the script holds more arguments than the table allows, the last numeric
			// argument is stored as cdTime. With a limit of 2, Move(5,1,2,0.5) stores 0.5.
			if (limitParamCount > 0)
			{
				int r_paramCount = 0;
				if (node.parmV != null)
				{
					r_paramCount += node.parmV.Length;
				}
				if (node.parmStr != null)
				{
					r_paramCount += node.parmStr.Length;
				}
				if (limitParamCount < r_paramCount)
				{
                    node.cdTime = (float)node.parmV[node.parmV.Length - 1];
				}
			}
		}
		#endregion

	}
}
