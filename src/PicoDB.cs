/*
 * Stores the application's local data in two forms: a DataSet whose tables are shaped by
 * picoDB.xsd and kept in picoDB.xml, with a picoDB.bak copy, and several comma-separated text
 * files for the user profile, settings, blog accounts and blog service providers. The DataSet
 * methods share one cycle. They clear the in-memory DataSet and reload picoDB.xml; if that read
 * throws, they copy picoDB.bak over picoDB.xml and read the backup content. They then query or
 * change one table, and after a change they write picoDB.xml and copy it over picoDB.bak. The CSV
 * methods move values between the files and the shared static PicoSplash.picoModel instead of
 * returning them. Every path comes from GetPath.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Xml;

namespace PicoBlogger
{
    /// <summary>
    /// Summary description for PicoDB.
    /// </summary>
    public class PicoDB
    {
        /// <summary>
        /// The only DataSet, shared by all methods. Every method after the constructor clears it
        /// and reloads it from disk before use. So nothing carries between calls except what was
        /// written to picoDB.xml, and an in-memory change without a WriteXml is lost on the next
        /// call.
        /// </summary>
        private DataSet dataSet = new DataSet();

        /// <summary>
        /// Loads the schema, then either loads the existing picoDB.xml or creates it together with
        /// its backup. It then seeds the shared download counter from the download queries, which
        /// reload the file themselves.
        /// </summary>
        public PicoDB()
        {
            // The schema must be loaded before ReadXml. Without it, ReadXml infers every column as
            // a string, and the (int) casts used throughout this class, such as (int)dr["id"],
            // would throw.
            dataSet.ReadXmlSchema(GetPath("picoDB.xsd", checkFolder.Main));

            if (System.IO.File.Exists(GetPath("picoDB.xml", checkFolder.Main)))
            {
                System.Threading.Thread.Sleep(1000);
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            else
            {
                // This branch runs only when picoDB.xml is missing. Opening with OpenOrCreate and
                // closing at once makes sure the file exists. WriteXml then overwrites it with the
                // schema-shaped DataSet, which has no rows yet.
                FileStream fs = new FileStream(GetPath("picoDB.xml", checkFolder.Main), FileMode.OpenOrCreate, FileAccess.Write);
                XmlTextWriter xmlwriter = new XmlTextWriter(fs, System.Text.Encoding.Unicode);
                xmlwriter.Close();
                fs.Close();
                dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                // Creating picoDB.bak here gives the reload fallbacks in the other methods a copy
                // to restore from. The true argument overwrites any stale backup left from
                // earlier.
                System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
            }

            // The counter is the pending rows plus one if a row is in the Downloading state. For
            // example, three pending rows and one Downloading row give 4. Each of these two calls
            // clears and rereads picoDB.xml on its own.
            PicoSplash.picoModel.numberOfDownloads = getPendingDownLoads().Count;
            if (getCurrentDownLoadItem() != null)
            {
                PicoSplash.picoModel.numberOfDownloads++;
            }

        }

        /// <summary>
        /// Returns true only when BlogAccountss.csv exists and every line parses. Settings are
        /// loaded only in that case. The result of readSettings is ignored, so a missing or bad
        /// Settings.csv still gives true.
        /// </summary>
        public bool ChechBlogAccount()
        {
            // The file name must stay spelled exactly as in SaveBlogAccounts and ReadBlogAccounts,
            // or the three methods would look at different files.
            string blogFilePath = GetPath("BlogAccountss.csv", checkFolder.My);

            // The && short-circuits. When the file is missing, ReadBlogAccounts is not called, so
            // BlogAccountsArray keeps whatever it held before instead of being cleared.
            if (System.IO.File.Exists(blogFilePath) && ReadBlogAccounts())
            {
                readSettings();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns true only when UserIn.csv exists and ReadUserInfo parses all twenty fields.
        /// ReadUserInfo writes into picoModel as it goes, so a false result can still leave some
        /// user fields changed.
        /// </summary>
        public bool CheckUser()
        {
            string blogFilePath = GetPath("UserIn.csv", checkFolder.My);

            if (System.IO.File.Exists(blogFilePath) && ReadUserInfo())
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Writes the user's token, credentials and profile as one line of twenty comma-terminated
        /// fields. The order must match the indexes 0 to 19 used by ReadUserInfo. FileMode.Create
        /// truncates any earlier file. Nothing here catches exceptions: a null string field throws
        /// at Trim, and the exception reaches the caller.
        /// </summary>
        public void SaveUserInfo()
        {
            // get path
            string filePath = GetPath("UserIn.csv", checkFolder.My);

            // create a FileStream
            FileStream userIn = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            // The StreamWriter wraps userIn. Closing it later flushes the text and also closes the
            // underlying FileStream.
            StreamWriter userWriter = new StreamWriter(userIn);

            // A comma inside a field is written as &#44;, so that it does not split the field when
            // ReadUserInfo reads the file back.
            userWriter.Write(PicoSplash.picoModel.userToken + ",");
            // Fields are trimmed before they are written. Leading or trailing spaces in the
            // profile therefore do not survive a save and reload.
            userWriter.Write(PicoSplash.picoModel.userName.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userPassword.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.FirstName.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.LastName.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.MobileNumber.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.Email.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.AboutMe.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.Birthday.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.City.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.Country.Trim().Replace(",", "&#44;") + ",");
            // Gender is written as its integer text and not escaped. ReadUserInfo parses it back
            // with Convert.ToInt32, so it must stay integral.
            userWriter.Write(PicoSplash.picoModel.userProfile.Gender.ToString() + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.Homepage.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.Interests.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.Occupation.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.Organization.Trim().Replace(",", "&#44;") + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.State.Trim().Replace(",", "&#44;") + ",");
            // TimeZone is also stored as integer text at index 17 and parsed back with
            // Convert.ToInt32.
            userWriter.Write(PicoSplash.picoModel.userProfile.TimeZone.ToString() + ",");
            userWriter.Write(PicoSplash.picoModel.userProfile.ZipCode.Trim().Replace(",", "&#44;") + ",");
            // Id is the last field and also ends with a comma. Splitting the file therefore gives
            // 21 parts, and the empty 21st part is never read.
            userWriter.Write(PicoSplash.picoModel.userProfile.Id.ToString() + ",");

            // The writer's Close flushes and closes userIn. The second Close acts on a stream that
            // is already closed, which FileStream allows.
            if (userWriter != null) userWriter.Close();
            if (userIn != null) userIn.Close();
        }

        /// <summary>
        /// Rebuilds picoModel's user fields from UserIn.csv. It returns false on any exception,
        /// such as a missing file, too few fields or a non-numeric Gender, TimeZone or Id. Fields
        /// assigned before the failure keep their new values.
        /// </summary>
        public bool ReadUserInfo()
        {
            // Both are declared outside the try so the catch can close whichever of them was
            // opened before the failure.
            FileStream userIn = null;
            StreamReader userReader = null;

            try
            {
                // get path
                string filePath = GetPath("UserIn.csv", checkFolder.My);

                // read info
                userIn = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                userReader = new StreamReader(userIn);

                // The whole file is one record, so it is read in a single call instead of line by
                // line.
                string s = userReader.ReadToEnd();
                // The split must happen before &#44; is turned back into commas. For example, a
                // city saved as "Paris&#44; TX" stays one field through the split and only then
                // becomes "Paris, TX". Unescaping first would split it in two.
                string[] info = s.Split(',');
                for (int i = 0; i < info.Length; i++)
                    info[i] = info[i].Replace("&#44;", ",");

                // Indexes follow the write order in SaveUserInfo. Index 0 is the token, 1 the user
                // name, 2 the password, and 3 to 19 the profile fields.
                PicoSplash.picoModel.userToken = info[0];
                PicoSplash.picoModel.userName = info[1];
                PicoSplash.picoModel.userPassword = info[2];

                // The user name at index 1 is also copied into the profile's Name. SaveUserInfo
                // has no separate Name field.
                PicoSplash.picoModel.userProfile.Name = info[1];
                PicoSplash.picoModel.userProfile.FirstName = info[3];
                PicoSplash.picoModel.userProfile.LastName = info[4];
                PicoSplash.picoModel.userProfile.MobileNumber = info[5];
                PicoSplash.picoModel.userProfile.Email = info[6];
                PicoSplash.picoModel.userProfile.AboutMe = info[7];
                PicoSplash.picoModel.userProfile.Birthday = info[8];
                PicoSplash.picoModel.userProfile.City = info[9];
                PicoSplash.picoModel.userProfile.Country = info[10];
                // Convert.ToInt32 throws FormatException on text such as "abc". A file with fewer
                // than 20 parts throws IndexOutOfRangeException at the first missing index. Both
                // go to the catch.
                PicoSplash.picoModel.userProfile.Gender = Convert.ToInt32(info[11]);
                PicoSplash.picoModel.userProfile.Homepage = info[12];
                PicoSplash.picoModel.userProfile.Interests = info[13];
                PicoSplash.picoModel.userProfile.Occupation = info[14];
                PicoSplash.picoModel.userProfile.Organization = info[15];
                PicoSplash.picoModel.userProfile.State = info[16];
                PicoSplash.picoModel.userProfile.TimeZone = Convert.ToInt32(info[17]);
                PicoSplash.picoModel.userProfile.ZipCode = info[18];
                PicoSplash.picoModel.userProfile.Id = Convert.ToInt32(info[19]);

                // close the stream
                if (userReader != null) userReader.Close();
                // This closes the reader and then its already-closed stream. Both are null only if
                // an earlier step threw, which jumps to the catch instead.
                if (userIn != null) userIn.Close();
            }
            catch (Exception e)
            {
                // If the FileStream constructor threw, for example because the file is missing,
                // both variables are still null and nothing is closed.
                if (userReader != null) userReader.Close();
                if (userIn != null) userIn.Close();

                // A false here makes CheckUser report that no usable saved user exists.
                return false;
            }

            // Reached only when all twenty fields were assigned without an exception.
            return true;
        }

        /// <summary>
        /// Writes fourteen settings as one comma-terminated line, in the order readSettings reads
        /// them by index 0 to 13. Unlike SaveUserInfo, text values are not escaped, so they must
        /// not contain a comma; one would shift every later index when read back. Exceptions are
        /// swallowed, so the caller gets no signal that a save failed.
        /// </summary>
        public void saveSettings()
        {
            try
            {
                // get path
                string filePath = GetPath("Settings.csv", checkFolder.My);

                // create a FileStream
                FileStream BlogIn = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                // Closing this writer at the end also closes BlogIn and flushes the line to disk.
                StreamWriter BlogInWriter = new StreamWriter(BlogIn);

                // save show state
                BlogInWriter.Write(PicoSplash.picoModel.show.ToString() + ",");

                // save Default BlogAccount index
                BlogInWriter.Write(PicoSplash.picoModel.DefaultBlogAccountIndex.ToString() + ",");

                // save loadingString
                BlogInWriter.Write(PicoSplash.picoModel.loadingString + ",");

                // save subscription timer
                BlogInWriter.Write(PicoSplash.picoModel.subscriptionTimer.ToString() + ",");

                // save downloads path
                BlogInWriter.Write(PicoSplash.picoModel.downloadsPath + ",");

                // save UpdateTimer
                BlogInWriter.Write(PicoSplash.picoModel.UpdateTimer.ToString() + ",");

                // save home board name
                BlogInWriter.Write(PicoSplash.picoModel.homeboard + ",");

                // save Next Check Update
                BlogInWriter.Write(PicoSplash.picoModel.timeToCheckUpdate + ",");

                // save AutoBlogger
                BlogInWriter.Write(PicoSplash.picoModel.AutoBlogger.ToString() + ",");

                // save Confirm Before Posting
                BlogInWriter.Write(PicoSplash.picoModel.AskBeforePosting.ToString() + ",");

                // save Default Action
                BlogInWriter.Write(PicoSplash.picoModel.DefaultAction + ",");

                // save Default Moblog Title
                BlogInWriter.Write(PicoSplash.picoModel.DefaultMoblogTitle + ",");

                // save HomePage retrieve timer
                BlogInWriter.Write(PicoSplash.picoModel.RetrieveHomePageTimer.ToString() + ",");

                // save Download Notification
                BlogInWriter.Write(PicoSplash.picoModel.DownloadNotification.ToString() + ",");


                // close the stream
                if (BlogInWriter != null) BlogInWriter.Close();
                // This is reached only on success. The catch does nothing, so a failed write
                // returns quietly.
                if (BlogIn != null) BlogIn.Close();
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Loads the fourteen settings from Settings.csv into picoModel by fixed index. It returns
        /// false on any exception: a missing file, fewer parts than expected, or text that
        /// Convert.ToBoolean, Convert.ToInt32 or Double.Parse rejects. Values assigned before the
        /// failing index keep their new values.
        /// </summary>
        public bool readSettings()
        {
            try
            {
                // get path
                string filePath = GetPath("Settings.csv", checkFolder.My);

                // read info
                FileStream BlogIn = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                // ReadToEnd takes the whole single-line record, including the trailing comma that
                // saveSettings leaves after the last field.
                StreamReader BlogInReader = new StreamReader(BlogIn);
                string s = BlogInReader.ReadToEnd();
                // With fourteen comma-terminated fields the split gives fifteen parts. The
                // fifteenth is empty and never read.
                string[] info = s.Split(',');

                // read show state
                PicoSplash.picoModel.show = Convert.ToBoolean(info[0]);

                // set Default BlogAccount index
                PicoSplash.picoModel.DefaultBlogAccountIndex = Convert.ToInt32(info[1]);

                // read loading string 
                PicoSplash.picoModel.loadingString = info[2];

                //  read subscription timer
                PicoSplash.picoModel.subscriptionTimer = Double.Parse(info[3]);

                //  read downloads path
                PicoSplash.picoModel.downloadsPath = info[4];

                //  read update timer
                PicoSplash.picoModel.UpdateTimer = Double.Parse(info[5]);

                //  read homeboard name
                PicoSplash.picoModel.homeboard = info[6];

                // Time to Check Update
                PicoSplash.picoModel.timeToCheckUpdate = info[7];

                // AutoBlogger
                PicoSplash.picoModel.AutoBlogger = Convert.ToBoolean(info[8]);

                // Confirm Before Posting
                PicoSplash.picoModel.AskBeforePosting = Convert.ToBoolean(info[9]);

                // Default Action
                PicoSplash.picoModel.DefaultAction = info[10];

                // Default Moblog Title
                PicoSplash.picoModel.DefaultMoblogTitle = info[11];

                // HomePage retrieve timer
                PicoSplash.picoModel.RetrieveHomePageTimer = Double.Parse(info[12]);

                // Download Notification
                PicoSplash.picoModel.DownloadNotification = Convert.ToBoolean(info[13]);

                // close the stream
                if (BlogInReader != null) BlogInReader.Close();
                // This closes the reader and then the FileStream it already closed, both only on
                // the success path.
                if (BlogIn != null) BlogIn.Close();
            }
            catch (Exception e)
            {
                // A false result here is not passed on by ChechBlogAccount, which ignores the
                // value.
                return false;
            }

            // Reached only after every one of the fourteen fields was assigned.
            return true;
        }


        /// <summary>
        /// Writes one line per blog account with five fields: provider id, blog id, password, blog
        /// name and host name. FileMode.Create replaces the earlier file, so an empty
        /// BlogAccountsArray leaves an empty file. Exceptions are not caught here and reach the
        /// caller.
        /// </summary>
        public void SaveBlogAccounts()
        {
            string filePath = GetPath("BlogAccountss.csv", checkFolder.My);

            // create a FileStream
            FileStream BlogIn = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            StreamWriter BlogInWriter = new StreamWriter(BlogIn);

            // foreach casts each element to BlogInfo, so any other object in the list throws
            // InvalidCastException.
            foreach (BlogInfo blogItem in PicoSplash.picoModel.BlogAccountsArray)
            {
                BlogInWriter.Write(blogItem.BlogServiceProviderID.ToString() + ",");
                BlogInWriter.Write(blogItem.BlogID.ToString() + ",");

                // A null password is written as an empty field, so the column count stays at five.
                // ReadBlogAccounts then reads it back as "" and not as null.
                if (blogItem.Password == null)
                {
                    BlogInWriter.Write(",");
                }
                else
                {
                    // Password is not escaped, so a comma inside it would split it into two fields
                    // when the line is read back.
                    BlogInWriter.Write(blogItem.Password.ToString() + ",");
                }

                // BlogName.ToString() throws if BlogName is null. The exception is not caught, and
                // the lines already written stay in the buffered writer.
                BlogInWriter.Write(blogItem.BlogName.ToString() + ",");
                // HostName ends the record with WriteLine and no trailing comma. The reader's
                // ReadLine then returns exactly one account per call, split into five parts.
                BlogInWriter.WriteLine(blogItem.HostName);
            }

            // Closing the writer flushes all lines and closes BlogIn. The second Close is a repeat
            // on a closed stream.
            if (BlogInWriter != null) BlogInWriter.Close();
            if (BlogIn != null) BlogIn.Close();
        }

        /// <summary>
        /// Rebuilds BlogAccountsArray from BlogAccountss.csv. It returns false when the file is
        /// missing or any line fails to parse; in the failure case the list holds the accounts read
        /// before the bad line.
        /// </summary>
        public bool ReadBlogAccounts()
        {
            // This is the same file name that ChechBlogAccount checks before calling here.
            string filePath = GetPath("BlogAccountss.csv", checkFolder.My);

            FileStream BlogIn = null;
            StreamReader BlogInReader = null;

            // Clearing first means the list reflects only the file. When the file is missing, the
            // method returns false with an empty list.
            PicoSplash.picoModel.BlogAccountsArray.Clear();

            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    // read info
                    BlogIn = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    BlogInReader = new StreamReader(BlogIn);
                    string allLines;

                    // for all items
                    while ((allLines = BlogInReader.ReadLine()) != null)
                    {
                        char[] delimiter = { ',' };
                        // A line with fewer than five parts throws IndexOutOfRangeException at the
                        // first missing index. A non-numeric id makes Convert.ToInt32 throw
                        // FormatException. Both go to the catch.
                        string[] info = allLines.Split(delimiter);

                        BlogInfo bi = new BlogInfo();

                        bi.BlogServiceProviderID = Convert.ToInt32(info[0]);
                        bi.BlogID = Convert.ToInt32(info[1]);
                        bi.Password = info[2];
                        bi.BlogName = info[3];
                        bi.HostName = info[4];
                        // Each account is added as soon as it parses, which is why earlier
                        // accounts remain in the list if a later line fails.
                        PicoSplash.picoModel.BlogAccountsArray.Add(bi);
                    }

                    // close the stream
                    if (BlogInReader != null) BlogInReader.Close();
                    if (BlogIn != null) BlogIn.Close();
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // This closes whichever of the reader and stream were opened before the exception.
                if (BlogInReader != null) BlogInReader.Close();
                if (BlogIn != null) BlogIn.Close();
                // FileMode.OpenOrCreate keeps an existing file's bytes and only creates the file
                // if it is missing. A bad accounts file is therefore left as it was.
                FileStream filess = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
                filess.Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes one line per provider: id, name and EndPointRequired, each followed by a comma.
        /// Because of the trailing comma, a split line gives four parts and the last one is empty.
        /// FileMode.Create replaces the earlier file.
        /// </summary>
        public void SaveBlogServiceProviders()
        {
            string filePath = GetPath("BlogServiceProviders.csv", checkFolder.My);

            // create a FileStream
            FileStream BlogServiceProviders = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            StreamWriter BlogSPWriter = new StreamWriter(BlogServiceProviders);

            // Each element of picoModel.BlogServiceProviders must be the web service's
            // BlogServiceProvider type, or the foreach cast throws.
            foreach (PicoBlogger.picobloggerWebService.BlogServiceProvider sp in PicoSplash.picoModel.BlogServiceProviders)
            {
                BlogSPWriter.Write(sp.Id.ToString() + ",");
                BlogSPWriter.Write(sp.Name + ",");
                // EndPointRequired is written as integer text, since ReadBlogServiceProviders
                // parses it with Convert.ToInt32.
                BlogSPWriter.WriteLine(sp.EndPointRequired.ToString() + ",");
            }

            if (BlogSPWriter != null) BlogSPWriter.Close();
            if (BlogServiceProviders != null) BlogServiceProviders.Close();
        }

        /// <summary>
        /// Rebuilds picoModel.BlogServiceProviders from BlogServiceProviders.csv. It returns false
        /// when the file is missing or a line fails to parse.
        /// </summary>
        public bool ReadBlogServiceProviders()
        {
            string filePath = GetPath("BlogServiceProviders.csv", checkFolder.My);

            FileStream BlogServiceProviders = null;
            StreamReader SPReader = null;

            // A new ArrayList is assigned instead of clearing the old one. Code that still holds
            // the previous list keeps its old contents, and the model gets a fresh list even when
            // the method returns false.
            PicoSplash.picoModel.BlogServiceProviders = new ArrayList();

            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    // read info
                    BlogServiceProviders = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    SPReader = new StreamReader(BlogServiceProviders);
                    string allLines;

                    // for all items
                    while ((allLines = SPReader.ReadLine()) != null)
                    {
                        char[] delimiter = { ',' };
                        // A provider name containing a comma would move EndPointRequired to index
                        // 3, and index 2 would then hold part of the name, making Convert.ToInt32
                        // throw.
                        string[] info = allLines.Split(delimiter);

                        PicoBlogger.picobloggerWebService.BlogServiceProvider bsp = new PicoBlogger.picobloggerWebService.BlogServiceProvider();

                        bsp.Id = Convert.ToInt32(info[0]);
                        bsp.Name = info[1];
                        bsp.EndPointRequired = Convert.ToInt32(info[2]);

                        PicoSplash.picoModel.BlogServiceProviders.Add(bsp);
                    }

                    // close the stream
                    if (SPReader != null) SPReader.Close();
                    if (BlogServiceProviders != null) BlogServiceProviders.Close();
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                if (SPReader != null) SPReader.Close();
                if (BlogServiceProviders != null) BlogServiceProviders.Close();
                // Unlike ReadBlogAccounts, FileMode.Create truncates the provider file after a
                // parse failure. The next call then reads an empty file, builds an empty list and
                // returns true.
                FileStream filess = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                filess.Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns every Comments row whose Type is "Comment" as a CommentInfo, in reverse table
        /// order. The Comments table holds both comments and PMs, told apart by Type. A parse
        /// failure stops the scan and returns the items collected so far.
        /// </summary>
        public ArrayList getAllComments()
        {
            try
            {
                // Clearing is needed because ReadXml adds rows to the existing tables. Without it,
                // each reload would stack a second copy of every row on top of the first.
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                // If this read throws, the backup is first copied over picoDB.xml. The next call
                // then finds readable data there again.
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                // This read is outside any try. If picoDB.bak is also unreadable, the exception
                // reaches the caller of getAllComments.
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList totalComments = new ArrayList();

            try
            {
                // If the Comments table is missing, Tables["Comments"] is null. The resulting
                // NullReferenceException is caught below and an empty list is returned.
                foreach (DataRow dr in dataSet.Tables["Comments"].Rows)
                {
                    // A DBNull Type makes the (string) cast throw InvalidCastException. That ends
                    // the scan through the catch.
                    if ((string)dr["Type"] == "Comment")
                    {
                        CommentInfo currentComment = new CommentInfo();

                        currentComment.commentId = int.Parse(dr["id"].ToString());
                        currentComment.content = dr["content"].ToString();
                        // DateTime.Parse reads creationTime with the current culture, so the
                        // stored text must be in a format that culture accepts.
                        currentComment.creationTime = DateTime.Parse(dr["creationTime"].ToString());
                        currentComment.postId = int.Parse(dr["postId"].ToString());
                        currentComment.authorId = int.Parse(dr["authorId"].ToString());
                        currentComment.authorUserName = dr["authorName"].ToString();
                        currentComment.profilePhotoExists = int.Parse(dr["photoExist"].ToString());
                        // Insert(0) reverses the order. Table rows A, B and C come back as C, B
                        // and A, so the last row in the file is first in the list.
                        totalComments.Insert(0, currentComment);
                    }
                }
            }
            catch (Exception e)
            {
            }
            return totalComments;
        }

        /// <summary>
        /// Deletes the first Comments row with Type "Comment" and the given id, then saves
        /// picoDB.xml and its backup. If no row matches, nothing is written.
        /// </summary>
        public void deleteComment(int commentID)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                foreach (DataRow dr in dataSet.Tables["Comments"].Rows)
                {
                    // The (int) cast requires the schema to type id as an integer column.
                    // Otherwise it throws, the catch swallows it, and nothing is deleted.
                    if ((string)dr["Type"] == "Comment" && (int)dr["id"] == commentID)
                    {
                        dr.Delete();
                        // WriteXml writes only current rows, so the row marked deleted is left out
                        // of the file.
                        dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                        System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
                        // The break ends the scan after the first match. At most one row is
                        // removed, and the file is written once.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
            }

        }

        /// <summary>
        /// Returns every PostSubscriptions row as a PostEntry, in reverse table order through
        /// Insert(0). There is no Type filter here. A row that fails to parse ends the scan, and
        /// the entries collected before it are returned.
        /// </summary>
        public ArrayList getAllPostsSubscribed()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList totalPosts = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["PostSubscriptions"].Rows)
                {
                    PostEntry currentPost = new PostEntry();

                    currentPost.id = int.Parse(dr["id"].ToString());
                    currentPost.contentType = int.Parse(dr["contentType"].ToString());
                    currentPost.creationTime = DateTime.Parse(dr["creationTime"].ToString());
                    currentPost.titel = dr["titel"].ToString();
                    currentPost.targetBlogId = int.Parse(dr["targetBlogId"].ToString());
                    currentPost.commentsCount = int.Parse(dr["commentsCount"].ToString());
                    currentPost.attachmentCount = int.Parse(dr["attachmentCount"].ToString());
                    currentPost.thumbnailId = dr["thumbnailId"].ToString();
                    // Published is stored as text and read back with Convert.ToBoolean, so it must
                    // hold "True" or "False" (any case).
                    currentPost.Published = Convert.ToBoolean(dr["Published"].ToString());
                    currentPost.size = int.Parse(dr["size"].ToString());
                    currentPost.AuthorName = dr["AuthorName"].ToString();
                    // AuthorId is kept as text in PostEntry, unlike authorId in the comment
                    // queries, which is parsed with int.Parse.
                    currentPost.AuthorId = dr["AuthorId"].ToString();
                    totalPosts.Insert(0, currentPost);

                }
            }
            catch (Exception e)
            {
            }
            return totalPosts;
        }

        /// <summary>
        /// Deletes the first PostSubscriptions row whose id equals postID, then saves the file and
        /// backup. The match uses id only, since this table has no Type column in this code.
        /// </summary>
        public void deletePostSubscribe(int postID)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                foreach (DataRow dr in dataSet.Tables["PostSubscriptions"].Rows)
                {
                    // The (int) cast throws on a DBNull or non-integer id. The catch swallows
                    // that, and nothing is saved.
                    if ((int)dr["id"] == postID)
                    {
                        dr.Delete();
                        dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                        System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
            }

        }

        /// <summary>
        /// Returns the Comments rows whose Type is "PM", built exactly like getAllComments and also
        /// newest-last-in-file first.
        /// </summary>
        public ArrayList getAllPM()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList totalPMs = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["Comments"].Rows)
                {
                    // "PM" is compared case-sensitively, so a row stored as "pm" is not returned
                    // by this method or deleted by deletePM.
                    if ((string)dr["Type"] == "PM")
                    {
                        CommentInfo currentPM = new CommentInfo();

                        currentPM.commentId = int.Parse(dr["id"].ToString());
                        currentPM.content = dr["content"].ToString();
                        currentPM.creationTime = DateTime.Parse(dr["creationTime"].ToString());
                        currentPM.postId = int.Parse(dr["postId"].ToString());
                        currentPM.authorId = int.Parse(dr["authorId"].ToString());
                        currentPM.authorUserName = dr["authorName"].ToString();
                        currentPM.profilePhotoExists = int.Parse(dr["photoExist"].ToString());
                        totalPMs.Insert(0, currentPM);
                    }
                }
            }
            catch (Exception e)
            {
            }
            return totalPMs;
        }

        /// <summary>
        /// Deletes the first Comments row with Type "PM" and the given id, writing both files only
        /// when a row matched.
        /// </summary>
        public void deletePM(int pmID)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                foreach (DataRow dr in dataSet.Tables["Comments"].Rows)
                {
                    // The Type test keeps a comment that happens to share the id from being
                    // deleted as a PM.
                    if ((string)dr["Type"] == "PM" && (int)dr["id"] == pmID)
                    {
                        dr.Delete();
                        dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                        System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Appends one DownLoads row built from downLoadInfo, then writes picoDB.xml and its
        /// backup. Nothing here checks for an existing id. If the schema declares a key on id, a
        /// duplicate throws at Rows.Add, the catch swallows it, and the file stays unchanged.
        /// </summary>
        public void insertNewDown(DownLoadInfo downLoadInfo)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                DataRow drNewRow = dataSet.Tables["DownLoads"].NewRow();

                drNewRow["id"] = downLoadInfo.attachId;
                drNewRow["titel"] = downLoadInfo.attachTitel;
                drNewRow["contentType"] = downLoadInfo.contentType;
                drNewRow["creationTime"] = downLoadInfo.creationTime;
                drNewRow["extention"] = downLoadInfo.attachExt;
                drNewRow["downLoadSize"] = downLoadInfo.attachSize;
                // The state text is stored as given. The download queries compare it
                // case-sensitively against "Downloading", "pending", "finished", "failed" and
                // "canceled".
                drNewRow["state"] = downLoadInfo.status;
                drNewRow["postId"] = downLoadInfo.postId;


                // The row is added at the end of the table. getPendingDownLoads and
                // getFinishedDownLoads return rows in table order, so this item comes last.
                dataSet.Tables["DownLoads"].Rows.Add(drNewRow);
                dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
            }
            catch (Exception e)
            {
            }

            // The method pauses one second on every call, including when the insert failed.
            System.Threading.Thread.Sleep(1000);
        }

        /// <summary>
        /// Returns the first DownLoads row whose state is exactly "Downloading", or null when there
        /// is none or any field fails to parse. The constructor relies on that null to decide
        /// whether to add one to the download count.
        /// </summary>
        public DownLoadInfo getCurrentDownLoadItem()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            DownLoadInfo downLoadItem = new DownLoadInfo();

            try
            {
                DataRow overText = null;

                foreach (DataRow dr in dataSet.Tables["DownLoads"].Rows)
                {
                    // "Downloading" starts with a capital letter, unlike the other states.
                    // updateDownLoadState must be given that exact spelling for this lookup to
                    // find the row.
                    if ((string)dr["state"] == "Downloading")
                    {
                        overText = dr;
                        break;
                    }
                }

                if (overText != null)
                {
                    downLoadItem.attachId = overText["id"].ToString();
                    downLoadItem.attachTitel = overText["titel"].ToString();
                    downLoadItem.contentType = int.Parse(overText["contentType"].ToString());
                    downLoadItem.creationTime = overText["creationTime"].ToString();
                    downLoadItem.attachExt = overText["extention"].ToString();
                    downLoadItem.attachSize = int.Parse(overText["downLoadSize"].ToString());
                    // The status is set from the matched value instead of being copied from the
                    // row. Both are "Downloading" here.
                    downLoadItem.status = "Downloading";
                    downLoadItem.postId = int.Parse(overText["postId"].ToString());
                }
                else
                    return null;

            }
            catch (Exception e)
            {
                // A parse failure gives the same null as "no active download".
                return null;
            }
            return downLoadItem;
        }

        /// <summary>
        /// Returns every DownLoads row in the "finished" state, in table order with the oldest row
        /// first. This is the reverse of the comment queries. A parse failure ends the scan and
        /// returns what was collected.
        /// </summary>
        public ArrayList getFinishedDownLoads()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList FinishedList = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["DownLoads"].Rows)
                {
                    if ((string)dr["state"] == "finished")
                    {
                        DownLoadInfo downLoadItem = new DownLoadInfo();

                        downLoadItem.attachId = dr["id"].ToString();
                        downLoadItem.attachTitel = dr["titel"].ToString();
                        downLoadItem.contentType = int.Parse(dr["contentType"].ToString());
                        downLoadItem.creationTime = dr["creationTime"].ToString();
                        downLoadItem.attachExt = dr["extention"].ToString();
                        downLoadItem.attachSize = int.Parse(dr["downLoadSize"].ToString());
                        downLoadItem.status = "finished";
                        downLoadItem.postId = int.Parse(dr["postId"].ToString());
                        FinishedList.Add(downLoadItem);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return FinishedList;
        }

        /// <summary>
        /// Same as the parameterless overload, limited to rows whose contentType equals the
        /// argument. The (int) cast requires contentType to be an integer column.
        /// </summary>
        public ArrayList getFinishedDownLoads(int contentType)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList FinishedList = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["DownLoads"].Rows)
                {
                    // The && evaluates the state test first. The contentType cast runs only for
                    // finished rows.
                    if ((string)dr["state"] == "finished" && (int)dr["contentType"] == contentType)
                    {
                        DownLoadInfo downLoadItem = new DownLoadInfo();

                        downLoadItem.attachId = dr["id"].ToString();
                        downLoadItem.attachTitel = dr["titel"].ToString();
                        downLoadItem.contentType = int.Parse(dr["contentType"].ToString());
                        downLoadItem.creationTime = dr["creationTime"].ToString();
                        downLoadItem.attachExt = dr["extention"].ToString();
                        downLoadItem.attachSize = int.Parse(dr["downLoadSize"].ToString());
                        downLoadItem.status = "finished";
                        downLoadItem.postId = int.Parse(dr["postId"].ToString());
                        FinishedList.Add(downLoadItem);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return FinishedList;
        }

        /// <summary>
        /// Sets the state of the first DownLoads row whose titel equals title, matched by title and
        /// not by id. For example, with two rows titled "clip" only the earlier one changes.
        /// Returns true only when a row matched and the files were written; returns false when
        /// nothing matched or an exception was caught.
        /// </summary>
        public bool updateDownLoadState(string title, string state)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                foreach (DataRow dr in dataSet.Tables["DownLoads"].Rows)
                {
                    if ((string)dr["titel"] == title)
                    {
                        // This state value becomes the key the other queries filter on, so it must
                        // use their exact spelling, such as "finished" or "Downloading".
                        dr["state"] = state;
                        dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                        System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
                        // Returning inside the loop stops after the first match, so later rows
                        // with the same titel keep their old state.
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns DownLoads rows in the "failed" or "canceled" state, in table order. The row's
        /// own state is copied into status, so callers can tell the two apart.
        /// </summary>
        public ArrayList getFailedDownLoads()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList failedList = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["DownLoads"].Rows)
                {
                    if ((string)dr["state"] == "failed" || (string)dr["state"] == "canceled")
                    {
                        DownLoadInfo downLoadItem = new DownLoadInfo();

                        downLoadItem.attachId = dr["id"].ToString();
                        downLoadItem.attachTitel = dr["titel"].ToString();
                        downLoadItem.contentType = int.Parse(dr["contentType"].ToString());
                        downLoadItem.creationTime = dr["creationTime"].ToString();
                        downLoadItem.attachExt = dr["extention"].ToString();
                        downLoadItem.attachSize = int.Parse(dr["downLoadSize"].ToString());
                        downLoadItem.status = dr["state"].ToString();
                        failedList.Add(downLoadItem);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return failedList;
        }

        /// <summary>
        /// Like the parameterless overload but filtered by contentType. This overload matches only
        /// "failed", so canceled rows are not included, and status is always set to "failed".
        /// </summary>
        public ArrayList getFailedDownLoads(int contentType)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList failedList = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["DownLoads"].Rows)
                {
                    if ((string)dr["state"] == "failed" && (int)dr["contentType"] == contentType)
                    {
                        DownLoadInfo downLoadItem = new DownLoadInfo();

                        downLoadItem.attachId = dr["id"].ToString();
                        downLoadItem.attachTitel = dr["titel"].ToString();
                        downLoadItem.contentType = int.Parse(dr["contentType"].ToString());
                        downLoadItem.creationTime = dr["creationTime"].ToString();
                        downLoadItem.attachExt = dr["extention"].ToString();
                        downLoadItem.attachSize = int.Parse(dr["downLoadSize"].ToString());
                        downLoadItem.status = "failed";
                        failedList.Add(downLoadItem);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return failedList;
        }

        /// <summary>
        /// Returns DownLoads rows in the "pending" state in table order. The constructor uses the
        /// count of this list as the base of numberOfDownloads.
        /// </summary>
        public ArrayList getPendingDownLoads()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList pendingList = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["DownLoads"].Rows)
                {
                    if ((string)dr["state"] == "pending")
                    {
                        DownLoadInfo downLoadItem = new DownLoadInfo();

                        downLoadItem.attachId = dr["id"].ToString();
                        downLoadItem.attachTitel = dr["titel"].ToString();
                        downLoadItem.contentType = int.Parse(dr["contentType"].ToString());
                        downLoadItem.creationTime = dr["creationTime"].ToString();
                        downLoadItem.attachExt = dr["extention"].ToString();
                        downLoadItem.attachSize = int.Parse(dr["downLoadSize"].ToString());
                        downLoadItem.status = "pending";
                        downLoadItem.postId = int.Parse(dr["postId"].ToString());
                        pendingList.Add(downLoadItem);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return pendingList;
        }

        /// <summary>
        /// Same as the parameterless overload, limited to one contentType through an (int) cast on
        /// that column.
        /// </summary>
        public ArrayList getPendingDownLoads(int contentType)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList pendingList = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["DownLoads"].Rows)
                {
                    if ((string)dr["state"] == "pending" && (int)dr["contentType"] == contentType)
                    {
                        DownLoadInfo downLoadItem = new DownLoadInfo();

                        downLoadItem.attachId = dr["id"].ToString();
                        downLoadItem.attachTitel = dr["titel"].ToString();
                        downLoadItem.contentType = int.Parse(dr["contentType"].ToString());
                        downLoadItem.creationTime = dr["creationTime"].ToString();
                        downLoadItem.attachExt = dr["extention"].ToString();
                        downLoadItem.attachSize = int.Parse(dr["downLoadSize"].ToString());
                        downLoadItem.status = "pending";
                        downLoadItem.postId = int.Parse(dr["postId"].ToString());
                        pendingList.Add(downLoadItem);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return pendingList;
        }

        /// <summary>
        /// Adds a post row and its attachment rows, then writes both files. It returns the new post
        /// id, or -1 when the Posts table cannot be read before the id is chosen. The id is one
        /// more than the id in the last row of the table, or 0 when the table is empty.
        /// </summary>
        public int insertNewPost(UserPostInfo postInfo)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            // -1 is returned only if the exception comes before index is assigned, for example
            // when the Posts table is missing.
            int index = -1;

            try
            {
                if (dataSet.Tables["Posts"].Rows.Count > 0)
                {
                    // The id is read from column 0 of the last row, so column 0 must be the
                    // integer id. For example, with ids 0, 1 and 4 in table order the new id is 5.
                    // If the row with id 5 is later deleted, the next insert gets 5 again.
                    index = (int)dataSet.Tables["Posts"].Rows[dataSet.Tables["Posts"].Rows.Count - 1][0];
                    index++;
                }
                else
                {
                    index = 0;
                }

                DataRow drNewRow = dataSet.Tables["Posts"].NewRow();
                drNewRow["id"] = index;
                drNewRow["title"] = postInfo.titel;
                drNewRow["body"] = postInfo.body;
                drNewRow["creationTime"] = postInfo.creationTime;
                // postType is stored as the integer value of the ThumbnailType enum. published and
                // showOnPico are stored as "True"/"False" text for Convert.ToBoolean to read back.
                drNewRow["postType"] = (int)postInfo.postType;
                drNewRow["published"] = postInfo.published.ToString();
                drNewRow["currentPostSize"] = postInfo.sizeString;
                drNewRow["state"] = postInfo.state;
                drNewRow["tags"] = postInfo.tags;
                // The column name is spelled taregtBlogId, and every reader below uses that same
                // spelling. Renaming it would require changing the schema and all readers
                // together.
                drNewRow["taregtBlogId"] = postInfo.targetBlogID;
                drNewRow["targetBlogPass"] = postInfo.targetBlogPass;
                drNewRow["showOnPico"] = postInfo.showOnPico.ToString();

                dataSet.Tables["Posts"].Rows.Add(drNewRow);

                // Here each element of attachmentPaths must be a MediaFile, or the cast throws and
                // the catch drops the insert without saving it. The read methods below fill the
                // same list with plain path strings instead.
                DataRow[] dr = new DataRow[postInfo.attachmentPaths.Count];
                for (int i = 0; i < postInfo.attachmentPaths.Count; i++)
                {
                    dr[i] = dataSet.Tables["Attachments"].NewRow();
                    dr[i]["attachmentPath"] = ((MediaFile)postInfo.attachmentPaths[i]).fileName;
                    dr[i]["mimeType"] = ((MediaFile)postInfo.attachmentPaths[i]).MimType;
                    // Attachments are linked to the post only by this postid value. The read
                    // methods and deletePost find them by matching it.
                    dr[i]["postid"] = index;
                    dataSet.Tables["Attachments"].Rows.Add(dr[i]);
                }
                dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
            }
            catch (Exception e)
            {
            }

            return index;
        }

        /// <summary>
        /// Returns posts whose state is "saved", in table order. Each one carries the paths and
        /// MIME types of its attachments. A parse failure ends the scan and returns the posts
        /// collected so far.
        /// </summary>
        public ArrayList getSavedPosts()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList postsList = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["Posts"].Rows)
                {
                    if ((string)dr["state"] == "saved")
                    {
                        UserPostInfo currPost = new UserPostInfo();

                        currPost.index = int.Parse(dr["id"].ToString());
                        currPost.titel = dr["title"].ToString();
                        currPost.body = dr["body"].ToString();
                        currPost.tags = dr["tags"].ToString();
                        currPost.creationTime = dr["creationTime"].ToString();
                        currPost.sizeString = dr["currentPostSize"].ToString();
                        currPost.targetBlogID = int.Parse(dr["taregtBlogId"].ToString());
                        currPost.targetBlogPass = dr["targetBlogPass"].ToString();
                        currPost.showOnPico = Convert.ToBoolean(dr["showOnPico"].ToString());
                        currPost.published = Convert.ToBoolean(dr["published"].ToString());
                        currPost.state = "saved";
                        currPost.postType = (ThumbnailType)int.Parse(dr["postType"].ToString());
                        currPost.attachmentPaths = new ArrayList();
                        currPost.mimeTypes = new ArrayList();
                        // The whole Attachments table is scanned once for each matching post, so
                        // the cost grows as posts times attachments.
                        foreach (DataRow attachement in dataSet.Tables["Attachments"].Rows)
                        {
                            if ((int)attachement["postid"] == currPost.index)
                            {
                                // Each path and its MIME type are added together, so index i in
                                // attachmentPaths matches index i in mimeTypes.
                                currPost.attachmentPaths.Add((string)attachement["attachmentPath"]);
                                currPost.mimeTypes.Add((string)attachement["mimeType"]);
                            }
                        }

                        postsList.Add(currPost);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return postsList;
        }

        /// <summary>
        /// Returns the first post whose state is "sending", with its attachments, or null when
        /// there is none or a field fails to parse.
        /// </summary>
        public UserPostInfo getCurrentPostItem()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            UserPostInfo currPost = new UserPostInfo();

            try
            {
                DataRow overText = null;

                foreach (DataRow dr in dataSet.Tables["Posts"].Rows)
                {
                    if ((string)dr["state"] == "sending")
                    {
                        overText = dr;
                        break;
                    }
                }

                if (overText != null)
                {
                    currPost.index = int.Parse(overText["id"].ToString());
                    currPost.titel = overText["title"].ToString();
                    currPost.body = overText["body"].ToString();
                    currPost.tags = overText["tags"].ToString();
                    currPost.creationTime = overText["creationTime"].ToString();
                    currPost.sizeString = overText["currentPostSize"].ToString();
                    currPost.targetBlogID = int.Parse(overText["taregtBlogId"].ToString());
                    currPost.targetBlogPass = overText["targetBlogPass"].ToString();
                    currPost.showOnPico = Convert.ToBoolean(overText["showOnPico"].ToString());
                    currPost.published = Convert.ToBoolean(overText["published"].ToString());
                    // The state is set from the value just matched, so it is always "sending"
                    // here.
                    currPost.state = "sending";
                    currPost.postType = (ThumbnailType)int.Parse(overText["postType"].ToString());
                    currPost.attachmentPaths = new ArrayList();
                    currPost.mimeTypes = new ArrayList();
                    foreach (DataRow attachement in dataSet.Tables["Attachments"].Rows)
                    {
                        if ((int)attachement["postid"] == currPost.index)
                        {
                            currPost.attachmentPaths.Add((string)attachement["attachmentPath"]);
                            currPost.mimeTypes.Add((string)attachement["mimeType"]);
                        }
                    }
                }
                else
                    return null;

            }
            catch (Exception e)
            {
                return null;
            }

            return currPost;
        }

        /// <summary>
        /// Returns the post whose id equals index, or null when no row matches or parsing fails. It
        /// fills only id, title, body, tags, target blog id, published and the attachment lists.
        /// creationTime, sizeString, targetBlogPass, showOnPico, state and postType stay as the
        /// UserPostInfo constructor leaves them.
        /// </summary>
        public UserPostInfo targetPostItem(int index)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            UserPostInfo currPost = new UserPostInfo();

            try
            {
                DataRow overText = null;

                foreach (DataRow dr in dataSet.Tables["Posts"].Rows)
                {
                    // The comparison uses the integer id column, the same value insertNewPost
                    // returned for this post.
                    if ((int)dr["id"] == index)
                    {
                        overText = dr;
                        break;
                    }
                }

                if (overText != null)
                {
                    currPost.index = int.Parse(overText["id"].ToString());
                    currPost.titel = overText["title"].ToString();
                    currPost.body = overText["body"].ToString();
                    currPost.tags = overText["tags"].ToString();
                    currPost.targetBlogID = int.Parse(overText["taregtBlogId"].ToString());
                    currPost.published = Convert.ToBoolean(overText["published"].ToString());
                    currPost.attachmentPaths = new ArrayList();
                    currPost.mimeTypes = new ArrayList();
                    foreach (DataRow attachement in dataSet.Tables["Attachments"].Rows)
                    {
                        if ((int)attachement["postid"] == currPost.index)
                        {
                            currPost.attachmentPaths.Add((string)attachement["attachmentPath"]);
                            currPost.mimeTypes.Add((string)attachement["mimeType"]);
                        }
                    }
                }
                else
                    return null;

            }
            catch (Exception e)
            {
                return null;
            }

            return currPost;
        }

        /// <summary>
        /// Returns posts in the "failed" or "canceled" state, with state copied from the row.
        /// Unlike the other queries, the row loop has no try, so a parse error reaches the caller
        /// instead of producing a partial list.
        /// </summary>
        public ArrayList getFailedPosts()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList postsList = new ArrayList();

            // If the Posts table is missing, this line throws NullReferenceException to the
            // caller.
            foreach (DataRow dr in dataSet.Tables["Posts"].Rows)
            {
                if ((string)dr["state"] == "failed" || (string)dr["state"] == "canceled")
                {
                    UserPostInfo currPost = new UserPostInfo();

                    currPost.index = int.Parse(dr["id"].ToString());
                    currPost.titel = dr["title"].ToString();
                    currPost.body = dr["body"].ToString();
                    currPost.tags = dr["tags"].ToString();
                    currPost.creationTime = dr["creationTime"].ToString();
                    currPost.sizeString = dr["currentPostSize"].ToString();
                    currPost.targetBlogID = int.Parse(dr["taregtBlogId"].ToString());
                    currPost.targetBlogPass = dr["targetBlogPass"].ToString();
                    currPost.showOnPico = Convert.ToBoolean(dr["showOnPico"].ToString());
                    currPost.published = Convert.ToBoolean(dr["published"].ToString());
                    currPost.state = (string)dr["state"];
                    currPost.postType = (ThumbnailType)int.Parse(dr["postType"].ToString());
                    currPost.attachmentPaths = new ArrayList();
                    currPost.mimeTypes = new ArrayList();
                    foreach (DataRow attachement in dataSet.Tables["Attachments"].Rows)
                    {
                        if ((int)attachement["postid"] == currPost.index)
                        {
                            currPost.attachmentPaths.Add((string)attachement["attachmentPath"]);
                            currPost.mimeTypes.Add((string)attachement["mimeType"]);
                        }
                    }
                    postsList.Add(currPost);
                }
            }
            return postsList;
        }

        /// <summary>
        /// Returns posts in the "pending" state, with their attachments, in table order. As in
        /// getFailedPosts, a parse error in any row propagates to the caller.
        /// </summary>
        public ArrayList getPendingPosts()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                // After the copy, picoDB.xml holds the backup's content, so reading picoDB.xml
                // here loads the same data the other methods load from picoDB.bak.
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }

            ArrayList postsList = new ArrayList();

            foreach (DataRow dr in dataSet.Tables["Posts"].Rows)
            {
                if ((string)dr["state"] == "pending")
                {
                    UserPostInfo currPost = new UserPostInfo();

                    currPost.index = int.Parse(dr["id"].ToString());
                    currPost.titel = dr["title"].ToString();
                    currPost.body = dr["body"].ToString();
                    currPost.tags = dr["tags"].ToString();
                    currPost.creationTime = dr["creationTime"].ToString();
                    currPost.sizeString = dr["currentPostSize"].ToString();
                    currPost.targetBlogID = int.Parse(dr["taregtBlogId"].ToString());
                    currPost.targetBlogPass = dr["targetBlogPass"].ToString();
                    currPost.showOnPico = Convert.ToBoolean(dr["showOnPico"].ToString());
                    currPost.published = Convert.ToBoolean(dr["published"].ToString());
                    currPost.state = "pending";
                    currPost.postType = (ThumbnailType)int.Parse(dr["postType"].ToString());
                    currPost.attachmentPaths = new ArrayList();
                    currPost.mimeTypes = new ArrayList();
                    foreach (DataRow attachement in dataSet.Tables["Attachments"].Rows)
                    {
                        if ((int)attachement["postid"] == currPost.index)
                        {
                            currPost.attachmentPaths.Add((string)attachement["attachmentPath"]);
                            currPost.mimeTypes.Add((string)attachement["mimeType"]);
                        }
                    }
                    postsList.Add(currPost);
                }
            }
            return postsList;
        }

        /// <summary>
        /// Sets the state of the post whose id equals index, then writes picoDB.xml and its backup.
        /// Returns true only when a row matched and was written. The new state decides which of
        /// getSavedPosts, getPendingPosts, getFailedPosts or getCurrentPostItem will return the
        /// post.
        /// </summary>
        public bool updateState(int index, string state)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                foreach (DataRow dr in dataSet.Tables["Posts"].Rows)
                {
                    if ((int)dr["id"] == index)
                    {
                        dr["state"] = state;
                        dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                        System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
                        // Returning here stops after the first row with this id.
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
            }

            return false;
        }

        /// <summary>
        /// Deletes the post with the given id and every attachment row whose postid equals it, then
        /// writes both files. The write happens even when no row matched, and then the file content
        /// is unchanged.
        /// </summary>
        public void deletePost(int index)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                foreach (DataRow dr in dataSet.Tables["Posts"].Rows)
                {
                    if ((int)dr["id"] == index)
                    {
                        dr.Delete();
                        break;
                    }
                }

                // Rows.Count is read on each pass, so the loop bound follows the table if a Delete
                // removes a row from the collection.
                for (int i = 0; i < dataSet.Tables["Attachments"].Rows.Count; i++)
                {
                    if ((int)dataSet.Tables["Attachments"].Rows[i]["postid"] == index)
                    {
                        dataSet.Tables["Attachments"].Rows[i].Delete();
                        // When a Delete removes the row from Rows, the next row moves into
                        // position i. The i-- makes the loop check that position again instead of
                        // skipping it.
                        i--;
                    }
                }

                dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Returns every Users row as a miniUser with its user name and password, in table order. A
        /// failure ends the scan and returns the users read so far.
        /// </summary>
        public ArrayList getSavedUsers()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            ArrayList miniList = new ArrayList();

            try
            {
                foreach (DataRow dr in dataSet.Tables["Users"].Rows)
                {
                    miniUser newMiniUser = new miniUser();

                    newMiniUser.UserName = dr["UserName"].ToString();
                    newMiniUser.Password = dr["Password"].ToString();
                    miniList.Add(newMiniUser);
                }
            }
            catch (Exception e)
            {
            }

            return miniList;
        }

        /// <summary>
        /// Appends a Users row with the given name and password, then writes both files. Existing
        /// names are not checked here, so the same name can be stored twice unless the schema
        /// declares a key. A key violation is swallowed, and the file stays unchanged.
        /// </summary>
        public void saveMiniUser(miniUser savedUser)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                DataRow drNewRow = dataSet.Tables["Users"].NewRow();

                drNewRow["UserName"] = savedUser.UserName;
                drNewRow["Password"] = savedUser.Password;
                dataSet.Tables["Users"].Rows.Add(drNewRow);
                dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Sets the password of the first Users row whose UserName equals the given name, using a
        /// case-sensitive match. Returns true only when a row matched and the files were written.
        /// </summary>
        public bool changePassMiniUser(miniUser savedUser)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                foreach (DataRow dr in dataSet.Tables["Users"].Rows)
                {
                    if ((string)dr["UserName"] == savedUser.UserName)
                    {
                        dr["Password"] = savedUser.Password;
                        dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                        System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
            }

            return false;
        }

        /// <summary>
        /// Deletes the first Users row whose UserName equals the given name and saves both files.
        /// Returns false when no row matched or an exception was caught.
        /// </summary>
        public bool DeleteMiniUser(miniUser savedUser)
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                foreach (DataRow dr in dataSet.Tables["Users"].Rows)
                {
                    if ((string)dr["UserName"] == savedUser.UserName)
                    {
                        dr.Delete();
                        dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                        System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
            }

            return false;
        }

        /// <summary>
        /// Empties the Posts, Attachments, PostSubscriptions and Comments tables and saves the
        /// result to picoDB.xml and its backup. DownLoads and Users rows are kept. If any of the
        /// four tables is missing, the exception is swallowed and nothing is written.
        /// </summary>
        public void signOutFromDB()
        {
            try
            {
                dataSet.Clear();
            }
            catch (Exception e)
            {
            }

            try
            {
                dataSet.ReadXml(GetPath("picoDB.xml", checkFolder.Main));
            }
            catch
            {
                System.IO.File.Copy(GetPath("picoDB.bak", checkFolder.Main), GetPath("picoDB.xml", checkFolder.Main), true);
                dataSet.ReadXml(GetPath("picoDB.bak", checkFolder.Main));
            }

            try
            {
                dataSet.Tables["Posts"].Clear();
                dataSet.Tables["Attachments"].Clear();
                dataSet.Tables["PostSubscriptions"].Clear();
                dataSet.Tables["Comments"].Clear();
                // The cleared tables are written to the file and then copied to the backup. The
                // backup fallback therefore cannot bring the removed rows back.
                dataSet.WriteXml(GetPath("picoDB.xml", checkFolder.Main));
                System.IO.File.Copy(GetPath("picoDB.xml", checkFolder.Main), GetPath("picoDB.bak", checkFolder.Main), true);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Builds the full path of a data file in the folder of the running assembly's first
        /// module. The check argument is not used, so checkFolder.Main and checkFolder.My give the
        /// same path. For example, a module in folder D and the name "Settings.csv" give
        /// D\Settings.csv.
        /// </summary>
        public string GetPath(string name, checkFolder check)
        {
            string rootFolder = "";
            // FullyQualifiedName is the module's file path. GetDirectoryName drops the file name
            // and keeps its folder.
            rootFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            // The folder and name are joined with a literal backslash instead of Path.Combine, so
            // the result uses Windows separators.
            return rootFolder + "\\" + name;
        }
    }
}
