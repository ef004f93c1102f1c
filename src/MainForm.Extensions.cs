/*
 * Provides tree-walking helpers for WinForms TreeView controls. Two of them visit a node and then
 * all of its descendants depth-first, calling a delegate on each one. The other two collect every
 * node of a whole TreeView into one flat collection. MainForm uses GetAllNodes to search the
 * service tree for a node by its ServiceId.
 */
using ValdaLor.Clients.ClientAPI;
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.Controls;
using ValdaLor.Clients.Forms;
using ValdaLor.Clients.Providers;
using ValdaLor.Clients.TCPServer;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using LibRro;
using ValdaLor.Clients.PRRO;
using System.Xml.Linq;
using BPOS1Lib;

namespace ValdaLor.Clients
{
    public static class Extensions
    {
        /// <summary>
        /// Callback type for Execute and AllTreeNodesHandler. It receives each node that the walk
        /// visits.
        /// </summary>
        public delegate void AllTreeNodesOperation(TreeNode node);

        /// <summary>
        /// Forwards to AllTreeNodesHandler, so the starting node is visited too, not only its
        /// children.
        /// </summary>
        public static void Execute(TreeNode current, AllTreeNodesOperation _operation) =>
          AllTreeNodesHandler(current, _operation);

        /// <summary>
        /// Walks depth-first in pre-order: a parent is handled before its children, and the
        /// children are handled in their order in Nodes. For example, A with children B and C,
        /// where B has a child D, gives the order A, B, D, C.
        /// </summary>
        public static void AllTreeNodesHandler(TreeNode node, AllTreeNodesOperation nodeOperation)
        {
            nodeOperation(node);
            foreach (TreeNode tn in node.Nodes)
            {
                AllTreeNodesHandler(tn, nodeOperation);
            }
        }

        /// <summary>
        /// Does the same pre-order recursive walk as AllTreeNodesHandler, but takes a plain Action.
        /// </summary>
        public static void Traverse(TreeNode startNode, Action<TreeNode> action)
        {
            action(startNode);
            foreach (TreeNode node in startNode.Nodes)
            {
                Traverse(node, action);
            }
        }

        /// <summary>
        /// Walks each root breadth-first, finishing one root before starting the next. For example,
        /// root A with children B and C, where B has a child D, gives A, B, C, D. An empty TreeView
        /// gives an empty array.
        /// </summary>
        public static TreeNode[] GetAllNodesArray(this TreeView treeView)
        {
            var returnValue = new List<TreeNode>();
            // Get every first level node in the TreeView
            foreach (TreeNode node in treeView.Nodes)
            {
                var queue = new Queue<TreeNode>();
                queue.Enqueue(node);
                // Traverse each node and obtain every descendent
                while (queue.Count > 0)
                {
                    var currentNode = queue.Dequeue();
                    returnValue.Add(currentNode);
                    foreach (TreeNode innerNode in currentNode.Nodes)
                    {
                        queue.Enqueue(innerNode);
                    }
                }
            }
            // Return an array of TreeNodes since these are easier to use
            return returnValue.ToArray();   
        }

        /// <summary>
        /// Produces the same breadth-first order as GetAllNodesArray, but returns the List itself.
        /// </summary>
        public static List<TreeNode> GetAllNodes(this TreeView treeView)
        {
            var returnValue = new List<TreeNode>();
            // Get every first level node in the TreeView
            foreach (TreeNode node in treeView.Nodes)
            {
                var queue = new Queue<TreeNode>();
                queue.Enqueue(node);
                // Traverse each node and obtain every descendent
                while (queue.Count > 0)
                {
                    var currentNode = queue.Dequeue();
                    returnValue.Add(currentNode);
                    foreach (TreeNode innerNode in currentNode.Nodes)
                    {
                        queue.Enqueue(innerNode);
                    }
                }
            }
            return returnValue;
        }
    }
}
