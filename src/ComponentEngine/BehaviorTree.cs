/*
 * Runs a tree of BTNode composites whose leaves are handed to an IBTCallFunction, and keeps
 * per-node counter and cooldown state between runs. Run stores the unit and walks from the root.
 * The one-argument ProcessChild sends Action leaves to the callback and every other node to the
 * two-argument overload, which picks children by node type and recurses. Counter and Cooldown keep
 * their state in dictionaries keyed by node id, so ids must differ within a tree for those gates
 * to stay separate. Free clears the child lists from the root down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace  ComponentEngine
{
	//COUNTER:{id,-1} , {id , n}	n:1... | -1
	public class BehaviorTree	
    {
        /// <summary>
        /// Callback that performs each Action leaf; its bool result is the leaf's success.
        /// </summary>
        private IBTCallFunction btc;
        private BTNode root;
        /// <summary>
        /// Unit of the current Run, passed to every leaf call; it stays set after Run returns.
        /// </summary>
        private AIComponent obj;
        /// <summary>
        /// Decorator pass counts by node id; -1 marks a count of one that has been spent.
        /// </summary>
        private Dictionary<int, int> counterDict;
        /// <summary>
        /// Cooldown start times in realtimeSinceStartup seconds, keyed by node id.
        /// </summary>
        private Dictionary<int, float> cdTimeDict;
		#region PreInit && Construct && Free
		public BehaviorTree (IBTCallFunction btc) 
		{
			this.btc = btc;
			counterDict = new Dictionary<int, int>();
            cdTimeDict = new Dictionary<int, float>();
		}

		/// <summary>
		/// Forces the node's type to Root, so ProcessChild only ever runs its first child.
		/// </summary>
		public void SetRoot(BTNode node)
		{
			root = node;
			root.type = EBehaviorNodeType.Root;
		}
        #endregion

        /// <summary>
        /// 执行行为树
        /// </summary>
		public void Run(AIComponent obj)
		{
			// With no root, Run does nothing and obj keeps its previous value.
			if (root == null)
			{
				return;
			}
            this.obj = obj;
			ProcessChild(root);
		}

        private bool ProcessChild(BTNode node, List<BTNode> nodes)
		{
			bool bTrue = false; 

			// A Root node runs only its first child and returns that child's result; any further
			// children are ignored.
			if (node.type == EBehaviorNodeType.Root)
			{
				return ProcessChild(nodes[0]);
			}

			//选择执行，只要有一个子节点能够成功返回，则成功
			if (node.type == EBehaviorNodeType.Select)
			{
                foreach (var child in nodes)
                {
                    bTrue = ProcessChild(child);
                    if (bTrue)
                    {
                        break;
                    }
                }
                return bTrue;
            }
            //随机执行，把节点随机打乱，只要有一个子节点能够成功返回，则成功
			else if (node.type == EBehaviorNodeType.SelectRandom)
			{
				// Shuffles the list in place, so the new order stays in node.nodes for later runs
				// too.
				InterruptNode(nodes);
                foreach (var child in nodes)
                {
                    bTrue = ProcessChild(child);
                    if (bTrue)
                    {
                        break;
                    }
                }
                return bTrue;
            }
            //按权重执行，可能每次执行的节点都不同
			else if (node.type == EBehaviorNodeType.SelectWeight)
			{
				// node.weight holds the sum of the children's weights, set by the loader. Each
				// step rolls 1..remaining total and takes the child if the roll is within its
				// weight, else drops that weight. Weights 2, 3, 5 give 2/10 = 20%, then 3/8 of the
				// remaining 80% = 30%, then 5/5 of the rest = 50%. If no child is taken the node
				// fails.
				int totalWeight = node.weight;
				for (int i = 0; i < nodes.Count; i++)
				{
					int rand = UnityEngine.Random.Range(1, totalWeight + 1);
					if (rand <= nodes[i].weight)
					{
						return ProcessChild(nodes[i]);
					}
					totalWeight -= nodes[i].weight;
				}
			}
            //顺序执行，只要有一个子节点返回失败，则失败
			else if (node.type == EBehaviorNodeType.Sequence)
			{
                foreach (var child in nodes)
                {
                    bTrue = ProcessChild(child);
                    if (!bTrue)
                    {
                        break;
                    }
                }
                return bTrue;
            }
            //随机顺序执行,只要有一个子节点返回失败，则失败
			else if (node.type == EBehaviorNodeType.SequenceRandom)
			{
				InterruptNode(nodes);
                foreach (var child in nodes)
                {
                    bTrue = ProcessChild(child);
                    if (!bTrue)
                    {
                        break;
                    }
                }
                return bTrue;
            }
            //顺序执行，不管子节点执行结果如何
			else if (node.type == EBehaviorNodeType.Parallel)
			{
                // Every child runs even after a success; the node succeeds if at least one child
                // did.
                foreach (var child in nodes)
                {
                    if (ProcessChild(child))
                    {
                        bTrue = true;
                    }
                }
                return bTrue;
            }
            //顺序执行，要求所有节点都返回成功
			else if (node.type == EBehaviorNodeType.ParallelAllTrue)
			{
                // All children run before any result is checked, so a failing child does not stop
                // later ones.
                bool[] resultFlags = new bool[nodes.Count];
                for (int i = 0; i < nodes.Count; i++)
                {
                    resultFlags[i] = ProcessChild(nodes[i]);
                }
                for (int i = 0; i < resultFlags.Length; i++)
                {
                    if (!resultFlags[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            //顺序执行，至少有N个子节点返回成功才算成功
			else if (node.type == EBehaviorNodeType.ParallelWeight)
			{
                bool[] resultFlags = new bool[nodes.Count];
                for (int i = 0; i < nodes.Count; i++)
                {
                    resultFlags[i] = ProcessChild(nodes[i]);
                }
                int count = 0;
                for (int i = 0; i < resultFlags.Length; i++)
                {
                    if (resultFlags[i])
                    {
                        count++;
                    }
                }
                // node.weight is read here as the minimum number of successful children. With
                // weight 2 and results true, false, true, the node succeeds.
                if (count >= node.weight)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            //装饰节点并计数(有多少必做则成功)
			else if (node.type == EBehaviorNodeType.Decorate)
			{
				// If Counter refuses, the child is skipped and the node falls through to return
				// false.
				if (Counter(node.id, node.iCounterTime))
				{
					return ProcessChild(nodes[0]);
				}
			}
			else if (node.type == EBehaviorNodeType.Cooldown)
			{
				// The node succeeds or fails on the cooldown gate alone; its children are not
				// visited.
				return Cooldown(node);
			}
			// Reached by a weighted select that picked no child, a refused decorator, or any node
			// type not handled above, and all of these fail.
			return bTrue;
		}

        private bool ProcessChild(BTNode node)
        {
            if (node.type == EBehaviorNodeType.Action)
            {
                return btc.CallFunction(obj, node);
            }
            else
            {
                return ProcessChild(node, node.nodes);
            }
        }
				
		/// <summary>
		/// Swaps a random adjacent pair five times. Random.Range with ints excludes the upper
		/// bound, so s lies in 0..Count-2 and e stays in range. With exactly two children the same
		/// pair swaps five times, so their order is reversed on every call.
		/// </summary>
		private void InterruptNode(List<BTNode> nodes)
        {
			if (nodes.Count < 2)
			{
				return;
			}
			BTNode tNode = null;
			for (int i = 0; i < 5; i++)
			{
				int s = UnityEngine.Random.Range(0, nodes.Count - 1);
				int e = s + 1;
				tNode = nodes[s];
				nodes[s] =  nodes[e];
				nodes[e] = tNode;
			}
		}

		#region CD
		/// <summary>
		/// Clearing the start times makes every cooldown node succeed on its next check and start a
		/// fresh timer.
		/// </summary>
		public void ResetCd()
		{
			cdTimeDict.Clear();
		}

		/// <summary>
		/// 冷却节点
		/// </summary>
		public bool Cooldown(BTNode node)
		{
			if (node == null)
			{
				return false;
			}
            float time;
			if (cdTimeDict.ContainsKey(node.id))
			{
                time = cdTimeDict[node.id];
                // Elapsed time is compared with a strict greater-than, so when the cooldown
                // expires the timer restarts and the call succeeds.
                if (Time.realtimeSinceStartup - time > node.cdTime)
                {
                    cdTimeDict[node.id] = Time.realtimeSinceStartup;
                    return true;
                }
                return false;
			} 
            else
			{
				// A first check always succeeds. Only a positive cdTime records a start time, so a
				// cooldown of 0 or less is never stored and always succeeds.
				if (node.cdTime > 0)
				{
					cdTimeDict.Add(node.id,Time.realtimeSinceStartup);
				}
				return true;
			}
		}
		#endregion

		#region  COUNTER
		public bool Counter(int nodeId, int time)
		{
			if (counterDict.ContainsKey(nodeId))
			{
				int t = counterDict[nodeId];
				if (t == -1)
				{
					return false;
				}
				// The stored value starts at 1 and goes up on each pass while it is below
				// time, so a count of n gives n passes in all; -1 never refuses.
				if (time != -1 && t >= time)
				{
					return false;
				}
				t++;
				counterDict[nodeId] = t;
			}
			else
			{
				// A count of 1 stores -1 at once, so the first pass succeeds and every later one
				// hits the -1 refusal above. A count of 0 also gives one pass, since the stored 1
				// is already at or above 0.
				if (time == 1)
				{
					counterDict.Add(nodeId, -1);
				}
				else
				{
					counterDict.Add(nodeId, 1);
				}
			}
			return true;
		}
		#endregion

		#region Free
		/// <summary>
		/// The recursive call returns root.parent, and the root built by the loader has no parent,
		/// so the loop ends after one call.
		/// </summary>
		public void Free()
		{
			BTNode next = root;
            while (next != null)
            {
                next = Free(next);
            }
        }

		private BTNode Free(BTNode node)
		{
			BTNode parent = null;
            if (node != null)
            {
                // Nodes without a child list are left alone. Others have every descendant cleared
                // first, then their own list cleared and dropped. Setting node to null only
                // changes the local copy.
                if (node.nodes == null)
                {
                    parent = node.parent;
                    node = null;
                    return parent;
                }
                for (int i = 0; i < node.nodes.Count; i++)
                {
                    Free(node.nodes[i]);
                }
                node.nodes.Clear();
                node.nodes = null;
                parent = node.parent;
                node = null;
                return parent;
            }
            return null;
        }
		#endregion
	}
}
