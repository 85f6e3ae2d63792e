using System;
using System.Windows;
using System.Windows.Forms;

/// <summary>
/// A window of the Forms controls: a menu strip, a tool strip, a tree and a list in a split
/// container, and a status strip.
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        var status = new ToolStripStatusLabel { Text = "Ready", Spring = true };
        var statusStrip = new StatusStrip();
        statusStrip.Items.Add(status);

        var file = new ToolStripMenuItem("File");
        var exit = new ToolStripMenuItem("Exit") { ShortcutKeys = Keys.Control | Keys.Q };
        exit.Click += (s, e) => System.Windows.Application.Current.Shutdown();
        file.DropDownItems.Add(exit);
        var menuStrip = new MenuStrip();
        menuStrip.Items.Add(file);

        var open = new ToolStripDropDownButton("Open");
        open.DropDownItems.Add(new ToolStripMenuItem("Walls.ids"));
        open.DropDownItems.Add(new ToolStripMenuItem("Doors.ids"));
        open.DropDownItemClicked += (s, e) => status.Text = "Opened " + e.ClickedItem.Text;
        var zoom = new ToolStripComboBox();
        zoom.Items.AddRange(new object[] { "50%", "100%", "200%" });
        zoom.SelectedIndex = 1;
        zoom.SelectedIndexChanged += (s, e) => status.Text = "Zoom " + zoom.SelectedItem;
        var toolStrip = new ToolStrip { Renderer = new ToolStripProfessionalRenderer() };
        toolStrip.Items.AddRange(new ToolStripItem[] { new ToolStripButton("Save", null, (s, e) => status.Text = "Saved"), open, zoom });

        var tree = new System.Windows.Forms.TreeView { Dock = DockStyle.Fill };
        tree.Nodes.Add(new TreeNode("Project", new[] { new TreeNode("Models"), new TreeNode("Reports") }));
        tree.AfterSelect += (s, e) => status.Text = e.Node.FullPath;
        tree.ExpandAll();

        var list = new System.Windows.Forms.ListView { Dock = DockStyle.Fill, View = View.Details, LabelEdit = true };
        list.Columns.Add("Name");
        list.Columns.Add("Size");
        foreach (var (name, size) in new[] { ("Walls.ifc", "12 MB"), ("Doors.ifc", "3 MB") })
        {
            var item = new ListViewItem(name);
            item.SubItems.Add(size);
            list.Items.Add(item);
        }
        list.SelectedIndexChanged += (s, e) => status.Text = list.SelectedItems.Count + " selected";

        var split = new SplitContainer { Dock = DockStyle.Fill };
        split.Panel1.Controls.Add(tree);
        split.Panel2.Controls.Add(list);
        split.SplitterDistance = 200;

        // Docking goes from the last control to the first: the status strip, the menu strip and
        // the tool strip take their edges, and the split container fills the rest.
        var root = new System.Windows.Forms.Panel();
        root.Controls.AddRange(new Control[] { split, toolStrip, menuStrip, statusStrip });
        new System.Windows.Application().Run(new Window { Title = "Forms controls on WPF", Width = 800, Height = 500, Content = root.control });
    }
}
