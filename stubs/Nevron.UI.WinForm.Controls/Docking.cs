// Stand-in for Nevron.UI.WinForm.Docking (Nevron's docking framework, not served): docked side
// panels in a root panel, and the documents as tabs of one TabControl.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI.WinForm.Controls
{
    /// <summary>A document: its Client control is shown in a tab titled Text.</summary>
    public class NUIDocument : IDisposable
    {
        public string Key { get; set; }
        public string Text { get; set; }
        private Control client;

        /// <summary>The control shown in the document's tab; a new one replaces the old.</summary>
        public Control Client
        {
            get { return client; }
            set
            {
                if (Page != null && client != null) Page.Controls.Remove(client);
                client = value;
                if (Page != null && client != null)
                {
                    client.Dock = DockStyle.Fill;
                    Page.Controls.Add(client);
                }
            }
        }
        public TabPage Page { get; set; }

        public virtual void Dispose()
        {
            if (Page != null) Page.Dispose();
        }
    }
}

namespace Nevron.UI.WinForm.Docking
{
    public interface INDockZone
    {
        void SuspendLayout();
        void ResumeLayout(bool performLayout);
    }

    public interface INDockingPanel
    {
        void PerformDock(INDockZone zone, DockStyle style);
        void Close();
    }

    public class NTabInfo
    {
        public string Text { get; set; }
        public int ImageIndex { get; set; }
    }

    /// <summary>A side panel; PerformDock puts it into the zone at the given side.</summary>
    public class NDockingPanel : Panel, INDockingPanel
    {
        public NDockingPanel()
        {
            TabInfo = new NTabInfo();
            Width = 260;
            Height = 200;
        }

        public NTabInfo TabInfo { get; private set; }

        public void PerformDock(INDockZone zone, DockStyle style)
        {
            var host = zone as Control;
            if (host == null) return;
            Dock = style;
            if (Parent != host) host.Controls.Add(this);
            // Docked side panels go in front of the Fill document area in z-order terms.
            host.Controls.SetChildIndex(this, host.Controls.Count - 1);
            Visible = true;
        }

        public virtual void Close()
        {
            if (Parent != null) Parent.Controls.Remove(this);
        }
    }

    public class NDockZone : Panel, INDockZone
    {
    }

    public class NDockingRootContainer
    {
        internal NDockingRootContainer()
        {
            RootZone = new NDockZone { Dock = DockStyle.Fill };
        }

        public NDockZone RootZone { get; private set; }

        public void BringToFront()
        {
            RootZone.BringToFront();
        }
    }

    public class NDocumentStyle
    {
        public bool DocumentViewEnabled { get; set; }
    }

    public class NTabStyle
    {
        public Font Font { get; set; }
    }

    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(NUIDocument document)
        {
            Document = document;
        }

        public NUIDocument Document { get; private set; }
    }

    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

    public class NDocumentManager
    {
        private readonly List<NUIDocument> documents = new List<NUIDocument>();
        internal readonly TabControl Tabs = new TabControl { Dock = DockStyle.Fill };

        internal NDocumentManager()
        {
            Tabs.SelectedIndexChanged += (s, e) => OnActiveDocumentChanged();
        }

        public event DocumentEventHandler ActiveDocumentChanged;
        public event DocumentEventHandler DocumentClosed;

        public NUIDocument[] Documents
        {
            get { return documents.ToArray(); }
        }

        public NUIDocument ActiveDocument
        {
            get { return documents.FirstOrDefault(d => d.Page == Tabs.SelectedTab); }
            set
            {
                if (value != null && value.Page != null) Tabs.SelectedTab = value.Page;
            }
        }

        public void AddDocument(NUIDocument document)
        {
            // The tab title is read once here, from Text or else Key; setting the document's Text
            // later does not retitle the tab in this stub.
            var page = new TabPage(document.Text ?? document.Key ?? string.Empty);
            if (document.Client != null)
            {
                document.Client.Dock = DockStyle.Fill;
                page.Controls.Add(document.Client);
            }
            document.Page = page;
            documents.Add(document);
            Tabs.TabPages.Add(page);
            Tabs.SelectedTab = page;
            OnActiveDocumentChanged();
        }

        public void RemoveDocument(NUIDocument document)
        {
            if (document == null || !documents.Remove(document)) return;
            if (document.Page != null)
            {
                // Focus and selection leave the page first: Mono's TabControl fails when the
                // selected page that holds the focus is removed.
                var form = Tabs.FindForm();
                if (form != null) form.ActiveControl = null;
                var index = Tabs.TabPages.IndexOf(document.Page);
                if (index > 0 && Tabs.SelectedIndex == index) Tabs.SelectedIndex = index - 1;
                Tabs.TabPages.Remove(document.Page);
            }
            if (DocumentClosed != null) DocumentClosed(this, new DocumentEventArgs(document));
        }

        public NUIDocument GetDocumentByKey(string key)
        {
            return documents.FirstOrDefault(d => d.Key == key);
        }

        public void CloseActiveDocument()
        {
            RemoveDocument(ActiveDocument);
        }

        public void CloseAllDocuments()
        {
            foreach (var document in documents.ToArray()) RemoveDocument(document);
        }

        private void OnActiveDocumentChanged()
        {
            var document = ActiveDocument;
            if (ActiveDocumentChanged != null && document != null) ActiveDocumentChanged(this, new DocumentEventArgs(document));
        }
    }

    public class NDockManager
    {
        private Form form;

        public NDockManager()
        {
            Palette = new NPalette();
            DocumentStyle = new NDocumentStyle();
            TabStyle = new NTabStyle();
            CaptionStyle = new NTabStyle();
            RootContainer = new NDockingRootContainer();
            DocumentManager = new NDocumentManager();
            RootContainer.RootZone.Controls.Add(DocumentManager.Tabs);
        }

        public NPalette Palette { get; private set; }
        public NDocumentStyle DocumentStyle { get; set; }
        public NTabStyle TabStyle { get; private set; }
        public NTabStyle CaptionStyle { get; private set; }
        public NDockingRootContainer RootContainer { get; private set; }
        public NDocumentManager DocumentManager { get; private set; }

        public Form Form
        {
            get { return form; }
            set
            {
                form = value;
                if (form != null) form.Controls.Add(RootContainer.RootZone);
            }
        }
    }
}
