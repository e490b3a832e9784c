/*
 * Shows a read-only summary of a data generation setup as a tree with eight fixed category nodes
 * created in the designer: query sources, tags, conversions, params, output, properties, fields
 * and results. Each DisplayOptionsSummary overload first clears the categories, then fills them in
 * a fixed order: inputs, parameters, output destination, then output layout. The results category
 * is filled separately through DisplayResults and ClearResults, so results can be added after the
 * summary is built. Every row is built by NewNode, which puts its first value in the node text and
 * any further values in extra columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using SydaVan.IO.Options;
using SydaVan.LL.Swift.Options.OutputOptions;

namespace SydaVan.Winforms.Designer.GenerateControls
{
    public class ucSummary : UserControl
    {
        public ucSummary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Removes only the child rows. The category headers stay because they are designer fields
        /// added once to advTree1. Without this step, repeated summary calls would pile up
        /// duplicate rows.
        /// </summary>
        void ResetSummary()
        {
            queryNode.Nodes.Clear();
            inputNode.Nodes.Clear();
            mapsNode.Nodes.Clear();
            paramsNode.Nodes.Clear();
            outputNode.Nodes.Clear();
            propertiesNode.Nodes.Clear();
            fieldsNode.Nodes.Clear();
            resultsNode.Nodes.Clear();
        }

        /// <summary>
        /// The first value becomes the node text and each later value becomes one more cell, in
        /// order. For example, {"Action", "Copy"} gives text "Action" and one cell "Copy". An empty
        /// array throws on values[0].
        /// </summary>
        Node NewNode(string[] values)
        {
            var node = new Node(values[0]);
            var valueIndex = 1;
            while (valueIndex < values.Length)
                node.Cells.Add(new Cell(values[valueIndex++]));
            return node;
        }

        Node NewNode(List<string> values)
        {
            var node = new Node(values[0]);
            return node;
        }

        /// <summary>
        /// The parameters are a flat key/value set, so each pair becomes a two-column row directly
        /// under Params. Rows appear in the dictionary's enumeration order.
        /// </summary>
        public void DisplayOptionsSummary(List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> inputs, Output output, Dictionary<string, string> paramOptions)
        {
            ResetSummary();
            DisplayOptions(inputs);
            paramOptions.ToList().ForEach(option =>
            {
                paramsNode.Nodes.Add(NewNode(new string[] { option.Key, option.Value }));
            });
            DisplayOutputOptions(output);
            DisplayOutputFields(output);
        }

        /// <summary>
        /// Same flow as the overload above, taking the Dps input type. The two InputDataFile types
        /// share no base here, so each needs its own DisplayOptions.
        /// </summary>
        public void DisplayOptionsSummary(List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile> inputs, Output output, Dictionary<string, string> paramOptions)
        {
            ResetSummary();
            DisplayOptions(inputs);
            paramOptions.ToList().ForEach(option =>
            {
                paramsNode.Nodes.Add(NewNode(new string[] { option.Key, option.Value }));
            });
            DisplayOutputOptions(output);
            DisplayOutputFields(output);
        }
        
        /// <summary>
        /// The headers and the dictionaries are matched by index. Header i groups the pairs of
        /// paramOptions[i]. If there are fewer dictionaries than headers, the indexer throws. Extra
        /// dictionaries are never read. For example, headers ["A","B"] give two group rows under
        /// Params, each holding its own pairs.
        /// </summary>
        public void DisplayOptionsSummary(List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> inputs, Output output, List<string> paramOptionHeaders, List<Dictionary<string, string>> paramOptions)
        {
            ResetSummary();
            DisplayOptions(inputs);
            var idx = 0;
            while (idx < paramOptionHeaders.Count)
            {
                // Nodes.Add returns the position of the new node. The code reads the node back
                // from that position so the pairs can be nested beneath it. The empty second value
                // keeps the header row's cell count equal to the pair rows.
                var headerIndex = paramsNode.Nodes.Add(NewNode(new string[] { paramOptionHeaders[idx], "" }));
                var headerNode = paramsNode.Nodes[headerIndex];

                paramOptions[idx].ToList().ForEach(option =>
                {
                    headerNode.Nodes.Add(NewNode(new string[] { option.Key, option.Value }));
                });
                idx++;
            }
            DisplayOutputOptions(output);
            DisplayOutputFields(output);
        }

        /// <summary>
        /// Dps-input version of the grouped-parameter overload, with the same index pairing between
        /// headers and dictionaries.
        /// </summary>
        public void DisplayOptionsSummary(List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile> inputs, Output output, List<string> paramOptionHeaders, List<Dictionary<string, string>> paramOptions)
        {
            ResetSummary();
            DisplayOptions(inputs);
            var idx = 0;
            while (idx < paramOptionHeaders.Count)
            {
                var headerIndex = paramsNode.Nodes.Add(NewNode(new string[] { paramOptionHeaders[idx], "" }));
                var headerNode = paramsNode.Nodes[headerIndex];

                paramOptions[idx].ToList().ForEach(option =>
                {
                    headerNode.Nodes.Add(NewNode(new string[] { option.Key, option.Value }));
                });
                idx++;
            }
            DisplayOutputOptions(output);
            DisplayOutputFields(output);
        }

        /// <summary>
        /// Each file adds one row under the query node with path, size and age. All files' tags and
        /// maps go into the same flat Tags and Conversions lists, so rows are not grouped by file.
        /// </summary>
        void DisplayOptions(List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> inputs)
        {
            inputs.ForEach(file=> {
                queryNode.Nodes.Add(NewNode(new string[] { file.Source.Path, file.Source.Size.ToString(), file.Source.Age }));
                file.Header.Tags.ToList().ForEach(tag => {
                    inputNode.Nodes.Add(NewNode(new string[] { tag.Key, tag.Value }));
                });
                file.Conversion.Maps.ForEach(map => {
                    mapsNode.Nodes.Add(NewNode(new string[] { map.Field, map.Length, map.Modifier }));
                });
            });
        }

        void DisplayOptions(List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile> inputs)
        {
            inputs.ForEach(file => {
                queryNode.Nodes.Add(NewNode(new string[] { file.Source.Path, file.Source.Size.ToString(), file.Source.Age }));
                file.Header.Tags.ToList().ForEach(tag => {
                    inputNode.Nodes.Add(NewNode(new string[] { tag.Key, tag.Value }));
                });
                file.Conversion.Maps.ForEach(map => {
                    mapsNode.Nodes.Add(NewNode(new string[] { map.Field, map.Length, map.Modifier }));
                });
            });
        }

        /// <summary>
        /// Always adds exactly three label/value rows, whatever the destination holds.
        /// </summary>
        void DisplayOutputOptions(Output output)
        {
            outputNode.Nodes.Add(NewNode(new string[] { "Action", output.Destination.Action }));
            outputNode.Nodes.Add(NewNode(new string[] { "Location", output.Destination.Location }));
            outputNode.Nodes.Add(NewNode(new string[] { "File Name", output.Destination.FileName }));
        }

        /// <summary>
        /// Layout properties become two-column rows. Each field becomes a row of name, type text
        /// and display format.
        /// </summary>
        void DisplayOutputFields(Output output)
        {
            output.Layout.Properties.ToList().ForEach(property => {
                propertiesNode.Nodes.Add(NewNode(new string[] { property.Key, property.Value }));
            });
            output.Layout.Fields.ForEach(field => {
                fieldsNode.Nodes.Add(NewNode(new string[] { field.Name, field.Type.ToString(), field.DisplayFormat }));
            });
        }

        /// <summary>
        /// Appends to any results already shown and does not reset the other categories. Call
        /// ClearResults first to replace the list. Each result is a single-column node.
        /// </summary>
        public void DisplayResults(List<string> results)
        {
            results.ForEach(result => {
                resultsNode.Nodes.Add(new Node(result));
            });
        }

        public void ClearResults()
        {
            resultsNode.Nodes.Clear();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        private DevComponents.AdvTree.AdvTree advTree1;
        private DevComponents.AdvTree.NodeConnector nodeConnector2;
        /// <summary>
        /// The only category node not set to Expanded in InitializeComponent, so its rows start
        /// collapsed.
        /// </summary>
        private DevComponents.AdvTree.Node resultsNode;
        private DevComponents.AdvTree.Node queryNode;
        private DevComponents.AdvTree.Node inputNode;
        private DevComponents.AdvTree.Node mapsNode;
        private DevComponents.AdvTree.Node outputNode;
        private DevComponents.AdvTree.Node propertiesNode;
        private DevComponents.AdvTree.Node fieldsNode;
        private DevComponents.AdvTree.Node paramsNode;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.advTree1 = new DevComponents.AdvTree.AdvTree();
            this.queryNode = new DevComponents.AdvTree.Node();
            this.inputNode = new DevComponents.AdvTree.Node();
            this.mapsNode = new DevComponents.AdvTree.Node();
            this.paramsNode = new DevComponents.AdvTree.Node();
            this.outputNode = new DevComponents.AdvTree.Node();
            this.propertiesNode = new DevComponents.AdvTree.Node();
            this.fieldsNode = new DevComponents.AdvTree.Node();
            this.nodeConnector2 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.resultsNode = new DevComponents.AdvTree.Node();
            ((System.ComponentModel.ISupportInitialize)(this.advTree1)).BeginInit();
            this.SuspendLayout();
            // 
            // advTree1
            // 
            this.advTree1.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTree1.AllowDrop = true;
            this.advTree1.BackColor = System.Drawing.SystemColors.Window;
            this.advTree1.BackgroundStyle.Class = "TreeBorderKey";
            this.advTree1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.advTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advTree1.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            this.advTree1.Location = new System.Drawing.Point(0, 0);
            this.advTree1.Name = "advTree1";
            this.advTree1.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.queryNode,
            this.inputNode,
            this.mapsNode,
            this.paramsNode,
            this.outputNode,
            this.propertiesNode,
            this.fieldsNode,
            this.resultsNode});
            this.advTree1.NodesConnector = this.nodeConnector2;
            this.advTree1.NodeStyle = this.elementStyle1;
            this.advTree1.PathSeparator = ".";
            this.advTree1.Size = new System.Drawing.Size(208, 391);
            this.advTree1.TabIndex = 0;
            this.advTree1.Text = "advTree1";
            // 
            // queryNode
            // 
            this.queryNode.Expanded = true;
            this.queryNode.Name = "queryNode";
            this.queryNode.Text = "Query Summary: ";
            // 
            // inputNode
            // 
            this.inputNode.Expanded = true;
            this.inputNode.Name = "inputNode";
            this.inputNode.Text = "Tags:   ";
            // 
            // mapsNode
            // 
            this.mapsNode.Expanded = true;
            this.mapsNode.Name = "mapsNode";
            this.mapsNode.Text = "Conversions:  ";
            // 
            // paramsNode
            // 
            this.paramsNode.Expanded = true;
            this.paramsNode.Name = "paramsNode";
            this.paramsNode.Text = "Params";
            // 
            // outputNode
            // 
            this.outputNode.Expanded = true;
            this.outputNode.Name = "outputNode";
            this.outputNode.Text = "Output";
            // 
            // propertiesNode
            // 
            this.propertiesNode.Expanded = true;
            this.propertiesNode.Name = "propertiesNode";
            this.propertiesNode.Text = "Properties";
            // 
            // fieldsNode
            // 
            this.fieldsNode.Expanded = true;
            this.fieldsNode.Name = "fieldsNode";
            this.fieldsNode.Text = "Fields  ";
            // 
            // nodeConnector2
            // 
            this.nodeConnector2.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // resultsNode
            // 
            this.resultsNode.Name = "resultsNode";
            this.resultsNode.Text = "Results";
            // 
            // ucSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.advTree1);
            this.Name = "ucSummary";
            this.Size = new System.Drawing.Size(208, 391);
            ((System.ComponentModel.ISupportInitialize)(this.advTree1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
