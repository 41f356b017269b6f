// Stand-in for the Windows Mobile device assembly Microsoft.WindowsMobile.Forms, which exists only on the
// device: the picture picker and the contact chooser, with the members the program calls. The picture picker
// hands on to WinForms' OpenFileDialog; the contact chooser lists the contacts that OutlookSession keeps.
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Microsoft.WindowsMobile.Forms
{
    public class SelectPictureDialog
    {
        public string InitialDirectory;
        public Form Owner;
        public bool CameraAccess;
        public string Title;
        public string Filter = "Pictures|*.jpg;*.jpeg;*.gif;*.bmp;*.png";
        public string FileName;

        public DialogResult ShowDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = Title;
                dialog.Filter = Filter + "|All Files|*.*";
                // the device's folders (\My Documents\...) are not on this machine: the user's own folder instead
                dialog.InitialDirectory = System.IO.Directory.Exists(InitialDirectory) ? InitialDirectory : System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                DialogResult result = Owner == null ? dialog.ShowDialog() : dialog.ShowDialog(Owner);
                FileName = dialog.FileName;
                return result;
            }
        }
    }

    public class ChooseContactDialog
    {
        public bool HideNew;
        public bool ChooseContactOnly;
        public Contact SelectedContact;

        public DialogResult ShowDialog()
        {
            Form form = new Form();
            form.Text = "Choose Contact";
            ListBox list = new ListBox();
            list.Dock = DockStyle.Fill;
            foreach (Contact c in new OutlookSession().Contacts.Items)
                list.Items.Add(c);
            list.DisplayMember = "FileAs";
            list.DoubleClick += delegate { form.DialogResult = DialogResult.OK; };
            list.KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) form.DialogResult = DialogResult.OK; };
            form.Controls.Add(list);
            DialogResult result = form.ShowDialog();
            SelectedContact = result == DialogResult.OK ? (Contact)list.SelectedItem : null;
            form.Dispose();
            return result;
        }
    }
}
