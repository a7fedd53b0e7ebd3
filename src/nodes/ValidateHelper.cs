/*
 * Checks and stores the names of unit nodes. The names are kept in a table accessed through
 * SqlCeHelper. When a node label is edited in the view, the new text goes to the identifier, name
 * or description, depending on AppStatus.NodeBottomLabelType. Duplicate names are found in two
 * ways: by scanning a GoDocument for nodes whose naam matches a new value, or by grouping the
 * stored table rows by BottomLabelNaam per parent. The insert, update and delete helpers pass
 * straight through to SqlCeHelper, so the table only stays in step with the diagram if callers
 * invoke them on each change.
 */
using Northwoods.Go;
using TorvoVo.DataUtils;
using TorvoVo.Database;
using TorvoVo.subgraphing;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static TorvoVo.subgraphing.ProteusPropertyBrowser;

namespace TorvoVo.nodes
{
	public static class ValidateHelper
	{
		public static void myView_ObjectEdited(ProteusPropertyBrowser myUnitProperties, object sender, GoSelectionEventArgs e)
		{
			GoObject obj = e.GoObject;
			if (obj.ParentNode is APUNode node)
			{
				switch (AppStatus.NodeBottomLabelType)
				{
					case DataModel.UnitBottomLabelType.ShortName:
						// The database row is updated while node.UniqueId still holds the old
						// identifier, before it is overwritten on the next line.
						SqlCeHelper.UpdateDataCurrentUnits(node.UniqueId, node.Text);
						node.UniqueId = node.Text;
						break;

					case DataModel.UnitBottomLabelType.Name:
						node.data.naam.propertyValue = node.Text;
						break;

					case DataModel.UnitBottomLabelType.Description:
						node.data.omschrijving.propertyValue = node.Text;
						break;
				}
				// Assigning SelectedObject again makes the property browser show the value just
				// written.
				myUnitProperties.SelectedObject = node.data;
			}
		}

		// 检查重复的名称
		public static bool ValidateForDuplicatedNameOrIdentifcate(APUNode checkNode, string newValue,out string errMsg)
		{
			return ValidateForDuplicatedNameOrIdentifcate(checkNode.Document, null, checkNode,newValue,out errMsg);
		}

		/// <summary>
		/// 检查节点是否有重复命名.
		/// </summary>
		/// <param name="document">文档.</param>
		/// <param name="parentNode">父节点.</param>
		/// <param name="checkNode">检查的节点.</param>
		/// <param name="newValue">新值.</param>
		/// <param name="errMsg">返回的错误字符串.</param>
		/// <returns>是否正确.</returns>
		public static bool ValidateForDuplicatedNameOrIdentifcate(GoDocument document, APUNode parentNode, APUNode checkNode, string newValue, out string errMsg)
		{
			errMsg = null;
			// A node counts as a duplicate only if it differs from checkNode both by reference and
			// by UniqueId. For example, with A and B both named "Tank", checkNode B and newValue
			// "Tank", only A is returned.
			var duplicateNodes = document.Where(v => v is APUNode).ToList().ConvertAll(v => v as APUNode).Where(v => v.data.naam.propertyValue == newValue && v != checkNode && v.UniqueId != checkNode.UniqueId).ToList();
			if (duplicateNodes.Count > 0)
			{
				// Builds a list such as "U1:Tank,U3:Tank".
				var ids = string.Join(",", duplicateNodes.ConvertAll(v => $"{v.UniqueId}:{v.data.naam.propertyValue}"));
				// When a parent is given, the message names it as "id:naam" so the error points at
				// the enclosing node.
				if (parentNode != null)
				{
					errMsg = string.Format(Resources.strings.DuplicatedSubNodeName, newValue, ids, $"{parentNode.UniqueId}:{parentNode.data.naam.propertyValue}");
				}
				else
				{
					errMsg = string.Format(Resources.strings.DuplicatedNodeName, newValue, ids);
				}
				
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// 全局检测重复.
		/// </summary>
		/// <returns></returns>
		public static bool ValidateDuplicatedNameForAllNodes()
		{
			bool pass = true;
			var dataTable = SqlCeHelper.GetDataCurrentUnits();
			// Rows with an empty ParentUniqueID are top-level units; any BottomLabelNaam shared by
			// more than one of them is reported.
			var duplicatedGroups = dataTable.Select("ParentUniqueID=''").GroupBy(v => v["BottomLabelNaam"]).Where(v => v.Count() > 1).ToList();
			foreach (var group in duplicatedGroups)
			{
				var ids = string.Join(",", group.ToList().ConvertAll(v => v["BottomLabelNaam"].ToString()).Distinct().ToArray());
				Calculation.AddPropertyError(Resources.strings.DuplicatedNodeName, group.Key, ids);
				// The loop keeps going after a failure, so every duplicate group is reported, not
				// just the first.
				pass = false;
			}

			// Child rows are grouped per parent, so the same label under two different parents
			// passes and only clashes within one parent are reported.
			var duplicatedGroupByParentNode = dataTable.Select("ParentUniqueID<>''").GroupBy(v => v["ParentUniqueID"]).ToList();
			foreach (var pgroup in duplicatedGroupByParentNode)
			{
				var duplicatedGroupsByChild = pgroup.GroupBy(v => v["BottomLabelNaam"]).Where(v => v.Count() > 1).ToList();
				foreach (var group in duplicatedGroupsByChild)
				{
					var ids = string.Join(",", group.ToList().ConvertAll(v => v["BottomLabelNaam"].ToString()).Distinct().ToArray());
					// Single quotes are doubled to escape them inside the DataTable.Select filter;
					// if no parent row matches, the parent name falls back to "".
					var parentName = dataTable.Select($"UniqueID='{pgroup.Key?.ToString().Replace("'", "''")}'").FirstOrDefault();
					Calculation.AddPropertyError(Resources.strings.DuplicatedSubNodeName, group.Key, ids, parentName == null? "" : parentName["BottomLabelNaam"].ToString());
					pass = false;
				}
			}

			return pass;
		}

		public static void InsertUnitName(APUNode node, string parentUniqueID = "")
		{
			// The default empty parentUniqueID marks a top-level unit, which matches the
			// ParentUniqueID='' filter used in ValidateDuplicatedNameForAllNodes.
			SqlCeHelper.InsertDataCurrentUnits(node.UniqueId, node.data.naam.propertyValue, node.GetBottomLabelText(), parentUniqueID);
		}

		public static void UpdateBottomLabelNaam(string uniqueId, string bottomLabelName)
		{
			SqlCeHelper.UpdateDataCurrentUnits(uniqueId, "", bottomLabelName);
		}

		public static void UpdateParentUniqueID(string uniqueId, string parentUniqueID)
		{
			SqlCeHelper.UpdateDataSubCurrentUnits(uniqueId, parentUniqueID);
		}

		public static void DeleteAllUnit()
		{
			SqlCeHelper.DeleteDataCurrentUnits();
		}

		public static void DeleteUnit(APUNode theNode, string unitName, string bottomLabelName)
		{
			SqlCeHelper.DeleteDataCurrentUnits(theNode.UniqueId, unitName, bottomLabelName);
		}

		public static void DeleteUnitByParentUniqueID(string parentUniqueID)
		{
			SqlCeHelper.DeleteDataCurrentUnitsByParentUniqueID(parentUniqueID);
		}
	}
}
