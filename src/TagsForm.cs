/*
 * Lets the user pick tags for a post from a checkbox list, and add, remove and search tags, which
 * are kept in a file named Tags beside the program's assembly. Each tag is a TagData in the shared
 * list PicoSplash.picoModel.allTagsItems. This form loads that list from the file only while it is
 * empty, and rewrites the file after removals and when tags are marked in use. The list view is
 * rebuilt from the shared list, and existItems holds the tag behind each row, so rows still map to
 * tags when a search drops some. On OK the checked names go to the NewPostView editor, selections
 * are synced, checked tags are marked in use and the editor is shown again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Reflection;

namespace PicoBlogger
{
   public class TagsForm : PicoForm
    {
      /// <summary>
      /// True while typing in the text box filters the list; searchMenu_Click and the mode switch
      /// in addMenu_Click always set it opposite to addNewTag.
      /// </summary>
      private bool findTag = false;
      private bool selectAll = false;
      /// <summary>
      /// The TagData behind each list row, index for index; the search filter removes from both
      /// together so the pairing holds.
      /// </summary>
      private ArrayList existItems = new ArrayList();
      /// <summary>
      /// Scratch reference for the tag being built while loading or adding.
      /// </summary>
      private TagData newTag;
      private bool addNewTag = true;
      /// <summary>
      /// Full path of the tags file, set by Form1_Load and tagString.
      /// </summary>
      private string path="";
      /// <summary>
      /// Editor that receives the chosen tags and is shown again on OK.
      /// </summary>
      private NewPostView postForm;

        #region constructors and initailize Components
      /// <summary>
      /// Builds the form, fills the list from the shared tags and sizes the controls to the primary
      /// screen's working area. updateArrayItems does nothing when the shared list already holds
      /// tags. Offsets scale by DpiY/100, so at 192 dpi the factor is 1.92, and the list ends
      /// (int)(1.92*45)=86 pixels above the form's bottom, which leaves room for label2 and
      /// textBox1 below it.
      /// </summary>
      public  TagsForm(NewPostView frm)
      {
            InitializeComponent();
            updateUI();
            postForm = frm;
            updateArrayItems();
            updateListView();
            Graphics g = this.CreateGraphics();
            float screenDpiX = g.DpiX / 100.0f;
            float screenDpiY = g.DpiY / 100.0f;
            g.Dispose();
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height - this.Location.Y;
            label1.Location = new Point((int)(screenDpiY * 3), this.Height / 3);
            label1.Size = new Size(this.Width - (int)(screenDpiY * 6), this.Height / 9);
            label2.Location = new Point((int)(screenDpiY * 3), this.Height - (int)(screenDpiY * 45));
            label2.Size = new Size(this.Width - (int)(screenDpiY * 3), (int)(screenDpiY * 21));
            textBox1.Location = new Point((int)(screenDpiY * 3), this.Height - (int)(screenDpiY * 24));
            textBox1.Size = new Size(this.Width - (int)(screenDpiY * 5), label2.Height);
            listTags.Location = new Point(0,0);
            listTags.Size = new Size(this.Width, this.Height - (int)(screenDpiY * 45));
        }

      private System.Windows.Forms.MenuItem menuItem1;
      private System.Windows.Forms.MenuItem menuItem2;
      private System.Windows.Forms.MenuItem addMenu;
      private System.Windows.Forms.MenuItem removeMenu;
      private System.Windows.Forms.ListView listTags;
      private System.Windows.Forms.MenuItem searchMenu;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.MainMenu mainMenu1;
      private System.Windows.Forms.MenuItem menuItem3;
      private System.Windows.Forms.TextBox textBox1;
      private System.Windows.Forms.Label label2;
        #endregion

      private void menuItem1_Click(object sender, System.EventArgs e)
      {
         // The editor receives the checked names before the model's selections are synced from the
         // same string and the checked tags are marked in use, and only then is it shown again.
         postForm.resetTag(tagsValue());
         UpdateAllTagsItems(tagsValue());
         setInUse();
         postForm.updateSave_PostCommands();
         Hide();
         postForm.Show();
      }
      /// <summary>
      /// Sets each shared tag's selection to 'T' when its name equals any trimmed entry of the
      /// comma-separated string, else to 'F'. The break keeps a later mismatch from overwriting a
      /// match: for "news, tech", tag tech is set 'F' at "news", then 'T' at " tech" and stops. An
      /// empty string splits into one empty entry, so every tag with a non-empty name ends 'F'.
      /// </summary>
      private void UpdateAllTagsItems(string checkedvalues)
      {
         string[] wordsArray = null;
         int i;
         int j;
         int wordsArrayLen;
         wordsArray = checkedvalues.Split(new char[] { ',' });
         wordsArrayLen = wordsArray.Length;
         for (i = 0; i < PicoSplash.picoModel.allTagsItems.Count; i++)
         {
            for (j = 0; j < wordsArrayLen; j++)
            {
               if (((TagData)PicoSplash.picoModel.allTagsItems[i]).tagName.Equals(wordsArray[j].Trim()))
               {
                  ((TagData)PicoSplash.picoModel.allTagsItems[i]).selection = 'T';
                  break;
               }
               else
               {
                  ((TagData)PicoSplash.picoModel.allTagsItems[i]).selection = 'F';
               }
            }
         }
      }
      /// <summary>
      /// Sets path to the Tags file beside the assembly and creates an empty one when it is absent,
      /// so later opens with FileMode.Open find it. With no tags, label1 shows the no-items text
      /// instead of the list.
      /// </summary>
      private void Form1_Load(object sender, System.EventArgs e)
      {
         path = GetPath("Tags");
         if (File.Exists(path))
         {
            updateArrayItems();
         }
         else
         {
            FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
            fs.Close();
         }
         if (PicoSplash.picoModel.allTagsItems.Count > 0)
         {
            label1.Visible = false;
            listTags.Focus();
            updateListView();
         }
         else
         {
           label1.Visible = true;
           label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("NoItemLabel");
         }
      }
      /// <summary>
      /// Works as a two-state menu. In add mode it checks and stores the typed tag. Otherwise, as
      /// after a search, it only switches the text box back to add mode and clears the input,
      /// adding nothing.
      /// </summary>
      private void addMenu_Click(object sender, System.EventArgs e)
      {
         if (addNewTag == true)
         {
               if (textBox1.Text.Trim() != "")
               {
                  // A tag is added only when it is non-blank, has no comma and is not a duplicate.
                  // Either way, the input is cleared and the list is redrawn afterwards. The tags
                  // file and a post's tags are comma-separated, so a comma would split the name.
                  if (textBox1.Text.IndexOf(',') >= 0)
                  {
                     System.Windows.Forms.MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("TagMessage5"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"));
                  }
                  else if (CheckDeplicate(textBox1.Text.Trim()) == true)
                  {
                     updateFileTags(textBox1.Text.Trim());
                  }
                  else
                  {
                     System.Windows.Forms.MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("TagMessage4"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"));
                  }
               }
               else
               {
                   System.Windows.Forms.MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("TagMessage1"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"));
               }
               // Runs after a success or a rejection alike; updateListView redraws the rows, so a
               // new tag shows unchecked at the end.
               label1.Visible = false;
               listTags.Focus();
               textBox1.Text = "";
               menuItem2.Enabled = true;
               menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
               updateListView();
               textBox1.Focus();
         }
         else
         {
            textBox1.Text = "";
            label2.Text = PicoSplash.picoModel.picoResourceManager.GetString("AddTagLabel");
            textBox1.Visible = true;
            textBox1.Focus();
            addNewTag = true;
            findTag = false;
         }
      }
      /// <summary>
      /// Only a tag not marked in use can be removed; an in-use tag and the case of no selected row
      /// each show a message instead.
      /// </summary>
      private void removeMenu_Click(object sender, System.EventArgs e)
      {
         if (listTags.SelectedIndices.Count > 0)
         {
            // The row index is the index into the list rows and existItems; the search filter
            // may have removed rows, so the shared list's index is found through existItems.
            int row = listTags.SelectedIndices[0];
            int curIndex = PicoSplash.picoModel.allTagsItems.IndexOf(existItems[row]);
            if (checkInUse(curIndex) == false)
            {
               // With one tag left, all three collections are cleared rather than trimmed by
               // index.
               if (PicoSplash.picoModel.allTagsItems.Count == 1)
               {
                  PicoSplash.picoModel.allTagsItems.Clear();
                  listTags.Items.Clear();
                  existItems.Clear();
               }
               else
               {
                  PicoSplash.picoModel.allTagsItems.RemoveAt(curIndex);
                  listTags.Items.RemoveAt(row);
                  existItems.RemoveAt(row);
               }
               // Rewrites the file from the shared list so the removal persists.
               newFileTags();
               if (PicoSplash.picoModel.allTagsItems.Count == 0)
               {
                  label1.Visible = true;
                  label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("NoItemLabel");
               }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("TagMessage2"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"));
            }
         }
         else
         {
             System.Windows.Forms.MessageBox.Show(PicoSplash.picoModel.picoResourceManager.GetString("TagMessage3"), PicoSplash.picoModel.picoResourceManager.GetString("PicoText"));
         }
      }
      /// <summary>
      /// Filters only in search mode. It rebuilds every row from the shared list, then drops each
      /// row whose name does not start with the typed text, case-sensitively; an empty text keeps
      /// every row.
      /// </summary>
      private void textBox1_TextChanged(object sender, System.EventArgs e)
      {
         if (findTag == true)
         {
            label1.Visible = false;
            updateListView();
            for (int i = 0; i < listTags.Items.Count; i++)
            {

               if (listTags.Items[i].Text.StartsWith(textBox1.Text) == false)
               {
                  listTags.Items.RemoveAt(i);
                  existItems.RemoveAt(i);
                  // Stepping back re-tests the row that shifted into the removed slot: for rows
                  // car, dog, dot and text "do", car goes and dog, now at 0, is tested next.
                  --i;
               }

            }
            if (listTags.Items.Count == 0)
            {
               label1.Visible = true;
               label1.Text = PicoSplash.picoModel.picoResourceManager.GetString("NoMatchLabel");
            }
         }
      }
      /// <summary>
      /// Switches the text box to search mode; the two flags change together so that typing filters
      /// the list rather than preparing a new tag.
      /// </summary>
      private void searchMenu_Click(object sender, System.EventArgs e)
      {
         textBox1.Text = "";
         textBox1.Visible = true;
         textBox1.Focus();
         label2.Text = PicoSplash.picoModel.picoResourceManager.GetString("SearchTagLabel");
         findTag = true;
         addNewTag = false;
      }
      /// <summary>
      /// Returns the directory of the executing assembly's first module joined to the given name
      /// with a backslash.
      /// </summary>
      private string GetPath(string and)
      {
         string dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
         return dllPath + "\\" + and;
      }
      /// <summary>
      /// Rebuilds the rows and existItems together in shared-list order, so right after this, row i
      /// and existItems[i] both stand for allTagsItems[i]. Checks come from each tag's stored
      /// selection, not from the previous checkboxes.
      /// </summary>
      public void updateListView()
      {
         listTags.Items.Clear();
         existItems.Clear();
         ListViewItem itemCol;
         for (int i = 0; i < PicoSplash.picoModel.allTagsItems.Count; i++)
         {
             itemCol = new ListViewItem(((TagData)PicoSplash.picoModel.allTagsItems[i]).tagName);
             listTags.Items.Add(itemCol);
             existItems.Add(PicoSplash.picoModel.allTagsItems[i]);
             if (((TagData)PicoSplash.picoModel.allTagsItems[i]).selection == 'T')//ISCHECK
             {
                 listTags.Items[i].Checked = true;
             }
         }
         listTags.Show();
      }
      /// <summary>
      /// Loads the shared list from the tags file only when the list is empty, so tags already in
      /// memory keep their selections. A failed read is swallowed and leaves line empty, so no tags
      /// are added.
      /// </summary>
      public void updateArrayItems()
      {
         FileStream flmfd = null;
         StreamReader readerFl = null;
         if (PicoSplash.picoModel.allTagsItems.Count == 0)
         {
            PicoSplash.picoModel.allTagsItems.Clear();
            string line = "";
            try
            {
               flmfd = new FileStream(path, FileMode.Open, FileAccess.Read);
               readerFl = new StreamReader(flmfd);

               line = readerFl.ReadToEnd();

               readerFl.Close();
               flmfd.Close();
            }

            catch (Exception)
            {
               if (readerFl != null)
                  readerFl.Close();
               if (flmfd != null)
                  flmfd.Close();
            }

            // The file is a flat run of index,name,state triples, each field followed by a comma.
            // "1,news,F,2,tech,T," splits into seven entries, the last one empty; the loop reads
            // entries 0-2, then 3-5, and stops at 6 because 6 < 6 fails. An empty file gives one
            // entry and no tags.
            string[] wordsArray = line.Split(new char[] { ',' });

            for (int i = 0; i < wordsArray.Length - 1; i++)
            {
               newTag = new TagData();
               newTag.tagIndex = Convert.ToInt32(wordsArray[i]);
               i++;
               newTag.tagName = wordsArray[i];
               i++;
               newTag.tagState = Convert.ToChar(wordsArray[i]);
               // Selections are not stored in the file, so every loaded tag starts unchecked.
               newTag.selection = 'F';
               PicoSplash.picoModel.allTagsItems.Add(newTag);
            }
         }
      }
      /// <summary>
      /// Appends a new tag to the file and to the shared list. Its index is one above the last
      /// tag's tagIndex, or 1 when there are none, so after a last index of 7 the entry is written
      /// as "8,name,F,".
      /// </summary>
      public void updateFileTags(string loc)
      {
         FileStream flm = null;
         StreamWriter writer = null;
         int i=0;
         if (PicoSplash.picoModel.allTagsItems.Count == 0)
         {
            i = 0;
         }
         else
         {
            i = ((TagData)PicoSplash.picoModel.allTagsItems[PicoSplash.picoModel.allTagsItems.Count - 1]).tagIndex;
         }
         try
         {
            i = i + 1;
            newTag = new TagData();
            newTag.tagIndex = i;
            newTag.tagName = loc;
            newTag.tagState = 'F';
            newTag.selection = 'F';
            // FileMode.Open needs the file to exist, which Form1_Load ensures; seeking to the end
            // appends instead of overwriting.
            flm = new FileStream(path, FileMode.Open, FileAccess.Write);
            writer = new StreamWriter(flm);
            flm.Seek(0, SeekOrigin.End);
            writer.Write(newTag.tagIndex.ToString() + ',');
            writer.Write(newTag.tagName + ',');
            writer.Write("F,");
            // If opening the file throws, control jumps to the catch before this line, so the tag
            // is not added to the shared list.
            PicoSplash.picoModel.allTagsItems.Add(newTag);
            writer.Close();
            flm.Close();
         }
         catch (Exception)
         {
            if (writer != null)
               writer.Close();
            if (flm != null)
               flm.Close();
         }
      }
      public void newFileTags()
      {
         // The whole file is rewritten from the shared list, in use marks included, whatever
         // rows a search leaves in the list view.
         File.Delete(path);

         FileStream flm = null;
         StreamWriter writer = null;
         try
         {
            flm = new FileStream(path, FileMode.Create, FileAccess.Write);
            writer = new StreamWriter(flm);
            // Each tag is written as index,name,state with a trailing comma, the layout
            // updateArrayItems parses.
            for (int i = 0; i < PicoSplash.picoModel.allTagsItems.Count; i++)
            {
               writer.Write(((TagData)PicoSplash.picoModel.allTagsItems[i]).tagIndex.ToString() + ',');
               writer.Write(((TagData)PicoSplash.picoModel.allTagsItems[i]).tagName + ',');
               writer.Write(((TagData)PicoSplash.picoModel.allTagsItems[i]).tagState.ToString() + ',');
            }
            writer.Close();
            flm.Close();
         }
         catch (Exception)
         {
            if (writer != null)
               writer.Close();
            if (flm != null)
               flm.Close();
         }
      }
      /// <summary>
      /// Joins the names of checked rows in row order, then the tags a search hides whose stored
      /// selection is 'T', each followed by ", ". The last two characters are cut, so news and tech
      /// give "news, tech", and no checks give an empty string.
      /// </summary>
      public string tagsValue()
      {
         string checkedTags = "";
         for (int i = 0; i < listTags.Items.Count; i++)
         {
            if (listTags.Items[i].Checked == true)
            {
               checkedTags = checkedTags + ((TagData)existItems[i]).tagName + ", ";
            }
         }
         // Tags that a search hides keep their stored checks.
         for (int i = 0; i < PicoSplash.picoModel.allTagsItems.Count; i++)
         {
            if (!existItems.Contains(PicoSplash.picoModel.allTagsItems[i]) && ((TagData)PicoSplash.picoModel.allTagsItems[i]).selection == 'T')//ISCHECK
            {
               checkedTags = checkedTags + ((TagData)PicoSplash.picoModel.allTagsItems[i]).tagName + ", ";
            }
         }
         if (checkedTags.Equals("") == true)
            return checkedTags;
         return checkedTags.Substring(0, (checkedTags.Length - 2));
      }
      /// <summary>
      /// Lists the tagIndex of each tag whose stored selection is 'T', comma-joined with no space,
      /// such as "1,3". Unlike tagsValue it ignores the checkboxes, and it returns an empty string
      /// when nothing is selected.
      /// </summary>
      public string tagsValueIndex()
      {
         string checkedTags = "";
         for (int i = 0; i < PicoSplash.picoModel.allTagsItems.Count; i++)
         {
            if (((TagData)PicoSplash.picoModel.allTagsItems[i]).selection == 'T')//ISCHECK
            {
               checkedTags = checkedTags + ((TagData)PicoSplash.picoModel.allTagsItems[i]).tagIndex.ToString() + ",";
            }
         }
         if (checkedTags.Equals("") == true)
            return checkedTags;
         return checkedTags.Substring(0, (checkedTags.Length - 1));
      }
      /// <summary>
      /// Looks up a tag's name by its tagIndex. It sets path itself and loads the file when the
      /// shared list is empty, so it does not rely on Form1_Load having run. Returns an empty
      /// string when the file is missing or no tag has that index.
      /// </summary>
      public string tagString(int index)
      {
         path = GetPath("Tags");
         if (File.Exists(path))
         {
            updateArrayItems();
            for (int i = 0; i < PicoSplash.picoModel.allTagsItems.Count; i++)
            {
               if (((TagData)PicoSplash.picoModel.allTagsItems[i]).tagIndex == index)
               {
                  return ((TagData)PicoSplash.picoModel.allTagsItems[i]).tagName;
               }
            }
         }
         return "";
      }
      public void setInUse()
      {
         for (int i = 0; i < PicoSplash.picoModel.allTagsItems.Count; i++)
         {
            // 84 is the character code of 'T'. Every checked tag is marked in use.
            if (Convert.ToInt32(((TagData)PicoSplash.picoModel.allTagsItems[i]).selection) == 84)//ISCHECK
            {
               ((TagData)PicoSplash.picoModel.allTagsItems[i]).tagState = 'T';
            }
         }
         // Persists the in-use marks; this method only sets tagState to 'T' and never sets it
         // back.
         newFileTags();
      }

      private void listTags_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Return && listTags.SelectedIndices.Count > 0)
         {
            // Enter flips the stored selection to match the checkbox toggle. The selected row's
            // tag is found through existItems, which runs parallel to the rows.
            if (((TagData)existItems[listTags.SelectedIndices[0]]).selection == 'T')//ISCHECK
            {
               ((TagData)existItems[listTags.SelectedIndices[0]]).selection = 'F';
            }
            else
            {
               ((TagData)existItems[listTags.SelectedIndices[0]]).selection = 'T';
            }
         }

      }
      /// <summary>
      /// Sets menu, label and title texts from the resource manager; searchMenu is assigned twice
      /// and keeps the SearchMenue text.
      /// </summary>
      private void updateUI()
      {
         menuItem1.Text = PicoSplash.picoModel.picoResourceManager.GetString("OkMenue");
         menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
         searchMenu.Text = PicoSplash.picoModel.picoResourceManager.GetString("AddMenue");
         addMenu.Text = PicoSplash.picoModel.picoResourceManager.GetString("AddMenue");
         removeMenu.Text = PicoSplash.picoModel.picoResourceManager.GetString("RemoveMenue");
         searchMenu.Text = PicoSplash.picoModel.picoResourceManager.GetString("SearchMenue");
         label2.Text = PicoSplash.picoModel.picoResourceManager.GetString("AddTagLabel");
         this.Text = PicoSplash.picoModel.picoResourceManager.GetString("TagForm");
      }

      /// <summary>
      /// Closes the form without passing the checked tags to the editor or marking them in use.
      /// </summary>
      private void menuItem3_Click(object sender, EventArgs e)
      {
          Close();
      }

      /// <summary>
      /// Does nothing in add mode. In search mode it ends the search: clearing the text and
      /// rebuilding the list restore every row with its stored checks.
      /// </summary>
      private void addGoButton_Click(object sender, EventArgs e)
      {
         if (addNewTag == true)
         {
            return;
         }
         else if (findTag == true)
         {
            label1.Visible = false;
            textBox1.Text = "";
            listTags.Focus();
            menuItem2.Enabled = true;
            menuItem2.Text = PicoSplash.picoModel.picoResourceManager.GetString("OptionMenue");
            updateListView();
         }
      }
      /// <summary>
      /// Returns true when no shared tag's name equals item and false on any match. The comparison
      /// is case-sensitive under the current culture, so "News" counts as new beside "news".
      /// </summary>
      private bool CheckDeplicate(string item)
      {
         bool check = true;
         string name = "";
         for (int i = 0; i < PicoSplash.picoModel.allTagsItems.Count; i++)
         {
            name = ((TagData)PicoSplash.picoModel.allTagsItems[i]).tagName;
            if (item.Equals(name, StringComparison.CurrentCulture))
            {
               check = false;
            }
         }
         return check;
      }
      /// <summary>
      /// Tells whether the tag at that shared-list position is marked in use (tagState 'T'); the
      /// argument is a position in allTagsItems, not a tagIndex.
      /// </summary>
      public bool checkInUse(int index)
      {
         updateArrayItems();
         if (((TagData)PicoSplash.picoModel.allTagsItems[index]).tagState == 'T')
         {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         base.Dispose( disposing );
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.mainMenu1 = new System.Windows.Forms.MainMenu();
          this.menuItem1 = new System.Windows.Forms.MenuItem();
          this.menuItem2 = new System.Windows.Forms.MenuItem();
          this.addMenu = new System.Windows.Forms.MenuItem();
          this.removeMenu = new System.Windows.Forms.MenuItem();
          this.searchMenu = new System.Windows.Forms.MenuItem();
          this.menuItem3 = new System.Windows.Forms.MenuItem();
          this.listTags = new System.Windows.Forms.ListView();
          this.label1 = new System.Windows.Forms.Label();
          this.textBox1 = new System.Windows.Forms.TextBox();
          this.label2 = new System.Windows.Forms.Label();
          this.SuspendLayout();
          // 
          // mainMenu1
          // 
          this.mainMenu1.MenuItems.Add(this.menuItem1);
          this.mainMenu1.MenuItems.Add(this.menuItem2);
          // 
          // menuItem1
          // 
          this.menuItem1.Text = "OK";
          this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
          // 
          // menuItem2
          // 
          this.menuItem2.MenuItems.Add(this.addMenu);
          this.menuItem2.MenuItems.Add(this.removeMenu);
          this.menuItem2.MenuItems.Add(this.searchMenu);
          this.menuItem2.MenuItems.Add(this.menuItem3);
          this.menuItem2.Text = "Options";
          // 
          // addMenu
          // 
          this.addMenu.Text = "Add";
          this.addMenu.Click += new System.EventHandler(this.addMenu_Click);
          // 
          // removeMenu
          // 
          this.removeMenu.Text = "Remove";
          this.removeMenu.Click += new System.EventHandler(this.removeMenu_Click);
          // 
          // searchMenu
          // 
          this.searchMenu.Text = "Search";
          this.searchMenu.Click += new System.EventHandler(this.searchMenu_Click);
          // 
          // menuItem3
          // 
          this.menuItem3.Text = "Cancel";
          this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
          // 
          // listTags
          // 
          this.listTags.CheckBoxes = true;
          this.listTags.ForeColor = System.Drawing.Color.Black;
          this.listTags.FullRowSelect = true;
          this.listTags.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
          this.listTags.Location = new System.Drawing.Point(3, 3);
          this.listTags.Name = "listTags";
          this.listTags.Size = new System.Drawing.Size(164, 126);
          this.listTags.TabIndex = 2;
          this.listTags.View = System.Windows.Forms.View.List;
          this.listTags.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listTags_KeyDown);
          // 
          // label1
          // 
          this.label1.Location = new System.Drawing.Point(21, 14);
          this.label1.Name = "label1";
          this.label1.Size = new System.Drawing.Size(176, 21);
          this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
          this.label1.Visible = false;
          // 
          // textBox1
          // 
          this.textBox1.Location = new System.Drawing.Point(3, 155);
          this.textBox1.Name = "textBox1";
          this.textBox1.Size = new System.Drawing.Size(164, 22);
          this.textBox1.TabIndex = 1;
          this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
          // 
          // label2
          // 
          this.label2.Location = new System.Drawing.Point(3, 132);
          this.label2.Name = "label2";
          this.label2.Size = new System.Drawing.Size(164, 20);
          this.label2.Text = "Enter the Tag to Add:";
          // 
          // TagsForm
          // 
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
          this.ClientSize = new System.Drawing.Size(176, 180);
          this.Controls.Add(this.label1);
          this.Controls.Add(this.label2);
          this.Controls.Add(this.textBox1);
          this.Controls.Add(this.listTags);
          this.Menu = this.mainMenu1;
          this.Name = "TagsForm";
          this.Text = "Tags";
          this.Load += new System.EventHandler(this.Form1_Load);
          this.ResumeLayout(false);

      }
      #endregion
   }

   /// <summary>
   /// One tag as held in the shared list and written to the tags file.
   /// </summary>
   class TagData
   {
      /// <summary>
      /// Id written to the file and used by tagsValueIndex and tagString; a new tag takes the last
      /// tag's value plus one.
      /// </summary>
      public int tagIndex;
      /// <summary>
      /// 'T' once setInUse marks the tag in use, which blocks its removal; it is saved in the file.
      /// </summary>
      public char tagState;
      /// <summary>
      /// Name shown in the list; names added through the form are never blank and never contain a
      /// comma.
      /// </summary>
      public string tagName;
      /// <summary>
      /// 'T' when checked; it stays in memory only and is reset to 'F' whenever the file is loaded.
      /// </summary>
      public char selection;
   }
}
