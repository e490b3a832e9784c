/*
 * Shows a read-only summary of a generation job in a tree. InitializeComponent builds a fixed set
 * of top-level group nodes once. Each DisplayOptionsSummary call then empties every group and
 * refills it from the inputs, parameter options and output settings it is given. Each row is a
 * node made by AddNode: its first string is the node text and the remaining strings become its
 * children. The four DisplayOptionsSummary overloads differ only in the input type and in whether
 * parameter options are flat or grouped under headers. DisplayResults only appends to the Results
 * group, which ClearResults or the next summary empties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.GenerateControls
{
    public class ucSummary
        : UserControl
    {
        /// <summary>
        /// Builds the tree and its eight empty groups; nothing appears under them until a Display
        /// method is called.
        /// </summary>
        public ucSummary()
            : base()
        {
            this.InitializeComponent();
            return;
        }

        /// <summary>
        /// Creates the tree, its eight top-level groups in display order, the line connector and
        /// the node style. BeginInit and SuspendLayout bracket the setup so the tree is laid out
        /// once, at EndInit and ResumeLayout. Every group except Results starts expanded.
        /// </summary>
        private void InitializeComponent()
        {
            summaryTree = new DevComponents.AdvTree.AdvTree();
            inputsNode = new DevComponents.AdvTree.Node();
            inputOptionsNode = new DevComponents.AdvTree.Node();
            mapsNode = new DevComponents.AdvTree.Node();
            parameterOptionsNode = new DevComponents.AdvTree.Node();
            outputNode = new DevComponents.AdvTree.Node();
            outputOptionsNode = new DevComponents.AdvTree.Node();
            outputFieldsNode = new DevComponents.AdvTree.Node();
            nodeConnector = new DevComponents.AdvTree.NodeConnector();
            nodeStyle = new DevComponents.DotNetBar.ElementStyle();
            resultsNode = new DevComponents.AdvTree.Node();
            ((System.ComponentModel.ISupportInitialize)summaryTree).BeginInit();
            SuspendLayout();

            /// 
            /// summaryTree
            /// 
            summaryTree.AccessibleRole = AccessibleRole.Outline;
            summaryTree.AllowDrop = true;
            summaryTree.BackColor = System.Drawing.SystemColors.Window;
            summaryTree.BackgroundStyle.Class = StringTable.Lookup(124889);
            summaryTree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            summaryTree.Dock = DockStyle.Fill;
            summaryTree.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
            summaryTree.Location = new System.Drawing.Point(0, 0);
            summaryTree.Name = "oui";
            summaryTree.Nodes.AddRange(new DevComponents.AdvTree.Node[] { inputsNode, inputOptionsNode, mapsNode, parameterOptionsNode, outputNode, outputOptionsNode, outputFieldsNode, resultsNode });
            summaryTree.NodesConnector = nodeConnector;
            summaryTree.NodeStyle = nodeStyle;
            summaryTree.PathSeparator = ";";
            summaryTree.Size = new System.Drawing.Size(208, 391);
            summaryTree.TabIndex = 0;
            summaryTree.Text = "oui";

            /// 
            /// inputsNode
            /// 
            inputsNode.Expanded = true;
            inputsNode.Text = "Inputs:";
            inputsNode.Name = "ouk";

            /// 
            /// inputOptionsNode
            /// 
            inputOptionsNode.Expanded = true;
            inputOptionsNode.Text = "Options";
            inputOptionsNode.Name = "oul";

            /// 
            /// mapsNode
            /// 
            mapsNode.Expanded = true;
            mapsNode.Text = "Maps";
            mapsNode.Name = "oum";

            /// 
            /// parameterOptionsNode
            /// 
            parameterOptionsNode.Expanded = true;
            parameterOptionsNode.Text = "Parameter Options";
            parameterOptionsNode.Name = "oun";

            /// 
            /// outputNode
            /// 
            outputNode.Expanded = true;
            outputNode.Text = "Output";
            outputNode.Name = "ouo";

            /// 
            /// outputOptionsNode
            /// 
            outputOptionsNode.Expanded = true;
            outputOptionsNode.Text = "Options";
            outputOptionsNode.Name = "oup";

            /// 
            /// outputFieldsNode
            /// 
            outputFieldsNode.Expanded = true;
            outputFieldsNode.Text = "Fields";
            outputFieldsNode.Name = "ouq";

            /// 
            /// nodeConnector
            /// 
            nodeConnector.LineColor = System.Drawing.SystemColors.ControlText;

            /// 
            /// nodeStyle
            /// 
            nodeStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            nodeStyle.Name = "our";
            nodeStyle.TextColor = System.Drawing.SystemColors.ControlText;

            /// 
            /// resultsNode
            /// 
            resultsNode.Text = "Results";
            resultsNode.Name = "ous";

            /// 
            /// ucSummary
            /// 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(summaryTree);
            Name = "ucSummary";
            Size = new System.Drawing.Size(208, 391);
            ((System.ComponentModel.ISupportInitialize)summaryTree).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Empties the children of all eight groups, Results included, so a new summary never mixes
        /// with the previous one; the group nodes themselves stay in the tree.
        /// </summary>
        private void ClearSummary()
        {
            inputsNode.Nodes.Clear();
            inputOptionsNode.Nodes.Clear();
            mapsNode.Nodes.Clear();
            parameterOptionsNode.Nodes.Clear();
            outputNode.Nodes.Clear();
            outputOptionsNode.Nodes.Clear();
            outputFieldsNode.Nodes.Clear();
            resultsNode.Nodes.Clear();
            return;
        }

        /// <summary>
        /// Makes a node labelled with values[0] and adds one child for each later entry, in order;
        /// for example {"Format", "CSV"} gives a Format node with one child, CSV. The array must
        /// hold at least one item, or values[0] throws. The node is returned unattached, and
        /// callers add it to a group.
        /// </summary>
        private DevComponents.AdvTree.Node AddNode(
            string[] values)
        {

            DevComponents.AdvTree.Node result = new DevComponents.AdvTree.Node(values[0]);

            for (int lx = 1; lx < values.Length; lx++)
            {
                result.Nodes.Add(new DevComponents.AdvTree.Node(values[lx]));
            }

            return result;
        }

        /// <summary>
        /// Uses only the first item, so no child nodes are created from the rest of the list.
        /// </summary>
        private DevComponents.AdvTree.Node AddNode(List<string> values)
            => new DevComponents.AdvTree.Node(values[0]);

        /// <summary>
        /// An input's definition as option rows: its format, delimiter, qualifier and header flag.
        /// </summary>
        private static Dictionary<string, string> InputOptions(SydaVan.LL.Swift.Options.Inputs.InputDataFileCommon input)
            => new Dictionary<string, string>
            {
                { "Format", input.Definition.format },
                { "Delimiter", input.Definition.seperator },
                { "Qualifier", input.Definition.qualifier },
                { "Header record", input.Definition.header_rec.ToString() },
            };

        /// <summary>
        /// For each input this adds a node named by its file name, with its size and format as
        /// children. It also adds the four option rows under Options and one node per field map
        /// under Maps, with the address field and example data as children of the source field.
        /// Rows from all inputs are pooled in the same groups, so two inputs give eight rows under
        /// Options.
        /// </summary>
        private void DisplayInputs(
            List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> inputs)
        {

            foreach (var input in inputs)
            {
                inputsNode.Nodes.Add(AddNode(new string[] {
                    input.FileDetails.FileName,
                    input.FileDetails.Size.ToString(),
                    input.Definition.format})
                );

                foreach (var option in InputOptions(input))
                {
                    inputOptionsNode.Nodes.Add(AddNode(new string[] { option.Key, option.Value }));
                }

                foreach (var map in input.Mapping.Maps)
                {
                    mapsNode.Nodes.Add(AddNode(new string[] { map.SourceField, map.AddressField, map.ExampleData }));
                }

            }

            return;
        }
        
        /// <summary>
        /// Fills the groups exactly as the other overload does, for the Dps input type.
        /// </summary>
        private void DisplayInputs(
            List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile> inputs)
        {

            foreach (var input in inputs)
            {
                inputsNode.Nodes.Add(AddNode(new string[] {
                    input.FileDetails.FileName,
                    input.FileDetails.Size.ToString(),
                    input.Definition.format})
                );

                foreach (var option in InputOptions(input))
                {
                    inputOptionsNode.Nodes.Add(AddNode(new string[] { option.Key, option.Value }));
                }

                foreach (var map in input.Mapping.Maps)
                {
                    mapsNode.Nodes.Add(AddNode(new string[] { map.SourceField, map.AddressField, map.ExampleData }));
                }

            }

            return;
        }

        private void DisplayOutput(
            SydaVan.LL.Swift.Options.OutputOptions.Output output)
        {

            // Each setting becomes a label node with its value as a child. The Filename, folder
            // and format entries are always added, even when their value is empty.
            outputNode.Nodes.Add(AddNode(new string[] { "Filename", output.OutputOptions.FileRoot })
            );

            outputNode.Nodes.Add(AddNode(new string[] { "Folder", output.OutputOptions.Folder }));
            outputNode.Nodes.Add(AddNode(new string[] { "Format", output.OutputOptions.Format.ToString() }));

            // Each key from MainOptionsToDictionary becomes a node under the output Options group,
            // with its value as the only child.
            foreach (var option in output.OutputOptions.MainOptionsToDictionary())
            {
                outputOptionsNode.Nodes.Add(AddNode(new string[] { option.Key, option.Value }));
            }

            foreach (var field in output.OutputOptions.OutputFields)
            {
                // The second child is the field's length.
                outputFieldsNode.Nodes.Add(AddNode(new string[] { field.FieldName, field.Len.ToString(), field.Description }));
            }

            return;
        }

        /// <summary>
        /// Rebuilds the whole summary with flat parameter options. Each key becomes a node under
        /// Parameter Options with its value as child. Results are emptied as well, through
        /// ClearSummary.
        /// </summary>
        public void DisplayOptionsSummary(
            List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> inputs,
            SydaVan.LL.Swift.Options.OutputOptions.Output output,
            Dictionary<string, string> paramOptions)
        {
            // Must run first, or the new rows would follow those of the previous summary.
            ClearSummary();
            
            this.DisplayInputs(inputs);
            
            /// Display paramter options
            /// 
            foreach (var option in paramOptions)
            {
                this.parameterOptionsNode.Nodes.Add(AddNode(
                    new string[] { option.Key, option.Value }));
            }
            
            this.DisplayOutput(output);

            return;
        }
        
        /// <summary>
        /// Same steps as the flat overload above, for Dps inputs.
        /// </summary>
        public void DisplayOptionsSummary(
            List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile> inputs,
            SydaVan.LL.Swift.Options.OutputOptions.Output output,
            Dictionary<string, string> paramOptions)
        {
            ClearSummary();
            
            this.DisplayInputs(inputs);
            
            /// Display paramter options
            /// 
            foreach (var option in paramOptions)
            {
                this.parameterOptionsNode.Nodes.Add(AddNode(
                    new string[] { option.Key, option.Value }));
            }
            
            this.DisplayOutput(output);

            return;
        }

        /// -----------------------------------------------------------------------
        /// summary>
        /// Grouped parameter options.
        /// 
        /// summary>
        /// -----------------------------------------------------------------------
        public void DisplayOptionsSummary(
            List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> inputs,
            SydaVan.LL.Swift.Options.OutputOptions.Output output,
            List<string> paramOptionHeaders,
            List<Dictionary<string, string>> paramOptions)
        {
            // Headers and dictionaries are paired by index, so paramOptions needs at least as many
            // entries as paramOptionHeaders; extra dictionaries are never read.
            this.ClearSummary();

            DisplayInputs(inputs);

            /// Display paramter options
            /// 
            for (int nx = 0; nx < paramOptionHeaders.Count; nx++)
            {
                // AddNode also gives each header a child from the second array item, and the
                // option rows follow it. For example, a header with two rows ends up with three
                // children, and each row is a key node with its value as child.
                int index = this.parameterOptionsNode.Nodes.Add(AddNode(new string[] { paramOptionHeaders[nx], ""}));
                // Nodes.Add returns the position of the new node, which is used to fetch the
                // header back so its rows can be added under it.
                var he = this.parameterOptionsNode.Nodes[index];

                foreach (var option in paramOptions[nx])
                {
                    he.Nodes.Add(AddNode(new string[] { option.Key, option.Value }));
                }
            }

            DisplayOutput(output);

            return;
        }
        
        /// <summary>
        /// Grouped overload for Dps inputs, pairing headers and dictionaries by index in the same
        /// way.
        /// </summary>
        public void DisplayOptionsSummary(
            List<SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile> inputs,
            SydaVan.LL.Swift.Options.OutputOptions.Output output,
            List<string> paramOptionHeaders,
            List<Dictionary<string, string>> paramOptions)
        {
            this.ClearSummary();

            DisplayInputs(inputs);

            /// Display paramter options
            /// 
            for (int nx = 0; nx < paramOptionHeaders.Count; nx++)
            {
                int index = this.parameterOptionsNode.Nodes.Add(AddNode(new string[] { paramOptionHeaders[nx], ""}));
                var he = this.parameterOptionsNode.Nodes[index];

                foreach (var option in paramOptions[nx])
                {
                    he.Nodes.Add(AddNode(new string[] { option.Key, option.Value }));
                }
            }

            DisplayOutput(output);

            return;
        }

        /// <summary>
        /// Appends one plain node per string under Results without clearing first, so repeated
        /// calls accumulate until ClearResults or the next summary.
        /// </summary>
        public void DisplayResults(List<string> results)
        {
            foreach (var result in results)
            {
                this.resultsNode.Nodes.Add(new DevComponents.AdvTree.Node(result));
            }
            return;
        }

        /// <summary>
        /// Empties only the Results group and leaves the rest of the summary in place.
        /// </summary>
        public void ClearResults()
        {
            this.resultsNode.Nodes.Clear();
        }
 
        /// -----------------------------------------------------------------------
        /// region>
        /// Disposed
        /// </region>
        /// -----------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Releases the component container only on an explicit dispose and only when it is
            // set; the base call then disposes the child controls, including the tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            return;
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The group nodes are kept as fields so the Display and Clear methods reach each group
        /// directly rather than searching the tree.
        /// </summary>
        DevComponents.AdvTree.AdvTree summaryTree;
        DevComponents.AdvTree.Node inputsNode;
        DevComponents.AdvTree.NodeConnector nodeConnector;
        DevComponents.AdvTree.Node inputOptionsNode;
        DevComponents.AdvTree.Node mapsNode;
        DevComponents.AdvTree.Node parameterOptionsNode;
        DevComponents.AdvTree.Node outputNode;
        DevComponents.AdvTree.Node outputOptionsNode;
        DevComponents.AdvTree.Node outputFieldsNode;

        DevComponents.DotNetBar.ElementStyle nodeStyle;
        DevComponents.AdvTree.Node resultsNode;
    }
}
