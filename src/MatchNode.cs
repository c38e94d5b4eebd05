/*
 * Builds and tears down a complete binary tree of match nodes, each holding its depth, an optional
 * match object and an elimination flag.
 */
using System.Collections.Generic;

public class MatchNode
{
    public int current_depth;
    public MatchNode l_node;
    public MatchNode r_node;
    public MatchObjectBase match_object;
    public bool is_eliminated;

    /// <summary>
    /// Children are built before the node's own dequeue, so objects go in post-order; with
    /// max_depth 1, the left leaf gets the first, the right leaf the second and the root the third.
    /// The tree has 2^(max_depth+1)-1 nodes, and both queues need that many items or Dequeue
    /// throws. A null match_objects skips assignment and never reads eliminate_flag.
    /// </summary>
    public static void BuildTree(ref MatchNode root, Queue<MatchObjectBase> match_objects,
                                    Queue<bool> eliminate_flag, int max_depth, int curr_depth = 0)
    {
        if (root == null) root = new MatchNode();

        root.current_depth = curr_depth;

        if(curr_depth < max_depth)
        {
            ++curr_depth;

            root.l_node = new MatchNode();
            BuildTree(ref root.l_node, match_objects, eliminate_flag, max_depth, curr_depth);

            root.r_node = new MatchNode();
            BuildTree(ref root.r_node, match_objects, eliminate_flag, max_depth, curr_depth);
        }

        if (match_objects != null)
        {
            root.match_object = match_objects.Dequeue();
            root.is_eliminated = eliminate_flag.Dequeue();
        }
    }

    /// <summary>
    /// Clears nodes in post-order and unlinks children so the whole tree is released.
    /// </summary>
    public static void DestoryTree(MatchNode root)
    {
        if (root == null)
            return;

        DestoryTree(root.l_node);
        DestoryTree(root.r_node);

        root.current_depth = 0;
        root.match_object = null;
        root.is_eliminated = false;
        root.l_node = null;
        root.r_node = null;
    }
}
