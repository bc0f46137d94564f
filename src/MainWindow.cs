using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace DupeImageFinder
{
    public partial class MainWindow : Form
    {
        FindAllImages image = FindAllImages.Inst;
        FolderBrowserDialog browser;
        SaveFileDialog save;
        string searchingPath;
        DupeImagesList dupeList;
        Thread updateTextThread;

        public MainWindow()
        {
            InitializeComponent();

            image.Done = DoneSearch;
            PopUpStartMenu();
        }

        /// <summary>
        /// This is called from the search thread and marshals itself onto the UI thread with
        /// Invoke. Failures from Invoke are ignored, for example when the form is already gone.
        /// </summary>
        private void DoneSearch(DoneStatus done)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new DelDone(DoneSearch), done);
                }
                catch (Exception) { }
                return;
            }
            switch (done)
            {
                case DoneStatus.Done:
                    // The refresh loop stops at its next turn, before it writes over the end screen.
                    updateTextThread = null;
                    PopUpEndMenu();
                    break;
                case DoneStatus.SearchingUpdate:
                    // The refresh loop runs on a background thread so it does not keep the process
                    // alive after the window closes.
                    updateTextThread = new Thread(UpdateText);
                    updateTextThread.IsBackground = true;
                    updateTextThread.Name = "UpdateLoop";
                    updateTextThread.Start();
                    break;
            }
        }

        /// <summary>
        /// Refreshes the status text on the UI thread every 500 ms until the search is done.
        /// </summary>
        private void UpdateText()
        {
            try
            {
                while (updateTextThread != null)
                {
                    Invoke(new MethodInvoker(delegate
                    {
                        if (updateTextThread == null) return;
                        stats.Text = "Searching for duplicate images within " + searchingPath;
                        stats.Text += "\n\nTotal Images Found: " + image.FileCount;
                    }));
                    Thread.Sleep(500);
                }
            }
            catch (Exception) { }
        }

        private void InitiatePopUpMenu()
        {
            stats.Text = "Searching for duplicate images within " + searchingPath;

            filestxt.Text = "Total Images Found: " + image.FileCount;
            // Stacks the file count and then the status just above the menu link, with a 10-pixel
            // gap and then a 15-pixel gap.
            filestxt.Location = new Point(menus.Location.X, menus.Location.Y - filestxt.Height - 10);
            filestxt.Visible = true;
            stats.Location = new Point(menus.Location.X, menus.Location.Y - stats.Height - filestxt.Height - 15);
        }

        private void PopUpStartMenu()
        {
            MenuPositions();

            menus.Text = "Select Folder";
            progTxt.Text = "Select a root path to search for duplicates";

            // Attached until a search ends with duplicates, when the link opens the review list.
            menus.Click += selectRootFolder;
        }


        /// <summary>
        /// Clears and hides the labels, then centres the prompt and the link. With the 584-pixel
        /// client width and a 100-pixel label, Left is 292 - 50 = 242.
        /// </summary>
        private void MenuPositions()
        {
            filestxt.Text = null;
            stats.Text = null;
            NoDupes.Text = null;
            deleteAll.Text = null;
            progTxt.Visible = false;

            filestxt.Visible = false;
            NoDupes.Visible = false;
            deleteAll.Visible = false;

            progTxt.Left = (ClientSize.Width / 2) - (progTxt.Width / 2);
            menus.Left = (ClientSize.Width / 2) - (menus.Width / 2);
            progTxt.Top = (ClientSize.Height / 2) - (progTxt.Height / 2) - 20;
            menus.Top = (ClientSize.Height / 2) - (menus.Height / 2) + 20;
            progTxt.Visible = true;

            // The other labels are placed relative to the link: deleteAll 24 pixels above it and
            // NoDupes 48 pixels above it.
            deleteAll.Location = menus.Location;
            deleteAll.Top -= 24;
            NoDupes.Location = menus.Location;
            NoDupes.Top -= 48;

            filestxt.Location = menus.Location;
            filestxt.Left -= filestxt.Width;
            stats.Location = menus.Location;
            stats.Top -= 48; stats.Left -= stats.Width;
            progTxt.Visible = true;
        }

        private void selectRootFolder(object sender, EventArgs e)
        {
            browser = new FolderBrowserDialog();
            browser.Description = "This window will not tell you what is wrong...\n" 
                + "- Select root folder to start the search from.";
            if (browser.ShowDialog() == DialogResult.OK)
            {
                searchingPath = browser.SelectedPath;
                // The search starts before the labels are laid out, so image.FileCount can already
                // be read by InitiatePopUpMenu.
                image.StartSearch(browser.SelectedPath);
                menus.Visible = false;

                InitiatePopUpMenu();
            }
        }


        private void PopUpEndMenu()
        {
            MenuPositions();

            // The count is shown in stats, which is centred in the window below.
            stats.Text = "Total Images Found: " + image.FileCount;
            filestxt.Text = null;
            menus.Visible = false;
            progTxt.Visible = false;


            stats.Location = new Point(ClientSize.Width / 2 - stats.Width / 2, ClientSize.Height / 2 - stats.Height / 2);

            if (image.Count == 0)
            {
                NoDupes.Text = "No duplicate images found!";
                NoDupes.Visible = true;
                NoDupes.Left = ClientSize.Width / 2 - NoDupes.Width / 2;
            }
            else
            {
                deleteAll.Text = "Review images and remove duplicate/unwanted images";
                deleteAll.Visible = true;
                deleteAll.Left = ClientSize.Width / 2 - deleteAll.Width / 2;
                // The count takes the unused NoDupes row, so deleteAll does not cover it.
                stats.Top = NoDupes.Top;

                menus.Text = "Review Images";
                menus.Visible = true;
                progTxt.Text = "To check for duplicate images reviewing is important";

                // The review handler takes the folder picker's place only when duplicates exist.
                menus.Click -= selectRootFolder;
                menus.Click += Menus_Click;
            }
        }

        private void Menus_Click(object sender, EventArgs e)
        {
            MenuPositions();
            menus.Visible = false;
            dupeList = new DupeImagesList(ClientSize);
            // The link stays hidden while the review list is open, so only one is open at a time;
            // when the list calls back, the link is shown again.
            dupeList.Check = (obj) => { menus.Visible = true; };
            dupeList.Show(this);
        }
    }
}
