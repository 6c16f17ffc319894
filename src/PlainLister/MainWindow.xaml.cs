/*
 * Runs a five-tab list editor: each tab holds a line list and a memo backed by a text file whose
 * path lives in the tab's Tag and is mirrored in the FileURL box, and loading, saving and tab
 * switching keep the two in step. Files are decoded by byte order mark or detection, then split at
 * the span from the first brace to the last into list text and memo; saving writes the list
 * followed by one brace-wrapped memo. The run button fills a template's placeholders {A1} to {E5}
 * with random lines from the matching tab's list, once per requested count. Settings files store
 * the five paths, the template and the count as comma-separated fields with commas escaped.
 * Application settings, including the chosen font, are saved when the window closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Markup;

namespace PlainLister
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Creates the window, sets its language from the current thread culture, and attaches a
        /// new MainWindowViewModel as data context; none of the handlers below read that view
        /// model.
        /// </summary>
        public MainWindow()
        {
            // Creates the XAML-declared controls that every handler in this class refers to by
            // name.
            InitializeComponent();

            //CultureInfoに使われるXmlLanguage、言語切り替え時に使うのでシステムから取得して入れておく。
            this.Language = XmlLanguage.GetLanguage(Thread.CurrentThread.CurrentCulture.Name);     //CultureInfoが内部で使ってるので分離。
            
            //DataContext
            this.DataContext = new MainWindowViewModel();

        }

        //エンコードチェック
        private static string ReadTextFile(string path)
        {
            // Reads the file at the given path and returns its text, using the BOM when present
            // and automatic detection otherwise.
            string sReadData;
            // バイナリデータ読み込み    //変換元
            byte[] b = File.ReadAllBytes(path);     //読み取り先ファイル指定
            //* バイトオーダーマーク（BOM）を調べ、Unicodeの可能性を排除する
            Encoding enc = MyEncoding.DetectEncodingFromBOM(b);     //判別

            // A null result means no recognised byte order mark, so the whole buffer goes to
            // detection; the non-null branch treats the result as the encoding whose preamble
            // starts the buffer and skips that many bytes.
            if (null == enc)
            {
                //Unicodeでなければ文字コードの自動検出を行う
                enc = MyEncoding.GetCode(b);    //判別
                // Without a byte order mark the whole buffer is decoded by the detected encoding;
                // when GetCode finds none (binary data or a tie), by UTF-8, as 保存 writes it.
                sReadData = (enc ?? Encoding.UTF8).GetString(b);
            }
            else
            {
                //エンコードを指定して文字列に変換する
                int iBOMLen = enc.GetPreamble().Length;     //BOMの長さを返す
                // Decodes only the bytes after the preamble so the mark does not reach the text as
                // an invisible leading character; for UTF-8 the preamble is 3 bytes, so a 10-byte
                // file decodes bytes 3 through 9.
                sReadData = enc.GetString(b, iBOMLen, b.Length - iBOMLen);
            }

            // Read and decoding errors, such as a missing or locked file, are not caught here and
            // reach the calling handler.
            return sReadData;
        }

        /// <summary>
        /// Loads a .txt file into the selected tab: the path goes to FileURL and the tab's Tag, the
        /// text outside the brace block to the list box and the block's content to the memo box.
        /// </summary>
        private void FileLoad_Btn_Click(object sender, RoutedEventArgs e)
        {
            // A Windows Forms dialog is used, so ShowDialog returns a DialogResult; cancelling
            // skips every change below.
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.Title = "開く";
            openFileDialog1.Filter = "テキストファイル(*.txt)|*.txt";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //マウスカーソルを待機カーソルに　　　     //system.Windows.Forms
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;    //システム.ウインドウズ.フォーム　を参照として追加する必要がある

                // FileURL is set before the tab switch so the Tag below receives the same path the
                // box shows, keeping both in step for a later save.
                FileURL.Text = openFileDialog1.FileName;

                string reader = ReadTextFile(openFileDialog1.FileName);

                //以下で{}除去する
                string text = Regex.Replace(reader, @"\{.*\}", "", RegexOptions.Singleline);
                // The pattern is greedy and Singleline, so the block runs from the first { to the
                // last } across lines, and the removal above and this match take the same span;
                // for "a\nb{x}\nc{y}" the list text becomes "a\nb" and the match "{x}\nc{y}". With
                // no braces nothing is removed and the match is empty.
                string memo = Regex.Match(reader, @"\{.*\}", RegexOptions.Singleline).Value;      //{メモ}の文字列抽出  //もう一回メモから抜くため、中括弧も同時に抜いた値を取得。

                // Indexes 0 to 4 map to tabs A to E in order; the same mapping is repeated in
                // every tab switch below.
                switch (TabLists.SelectedIndex)    //選択されてるタブのNoで分岐
                {
                    case 0:
                        this.TabA.Tag = FileURL.Text;                                                      //タブの内部情報へ読み込みファイルのパスをキープ
                        // Trim drops whitespace at both ends, including the line break that
                        // usually precedes the removed memo block.
                        this.ListText.Text = text.Trim();      //{}除外した文字列を表示
                        // Every brace is removed, not only the outer pair, so the match from the
                        // example above becomes "x\ncy"; SetingLoad strips only the outer pair
                        // instead.
                        this.Memo.Text = Regex.Replace(memo, @"(\{|\})", "").Trim();       //{}を非打ち文字列に置き換えてキープ
                        break;
                    case 1:
                        this.TabB.Tag = FileURL.Text;
                        this.ListText2.Text = text.Trim();
                        this.Memo2.Text = Regex.Replace(memo, @"(\{|\})", "").Trim();
                        break;
                    case 2:
                        this.TabC.Tag = FileURL.Text;
                        this.ListText3.Text = text.Trim();
                        this.Memo3.Text = Regex.Replace(memo, @"(\{|\})", "").Trim();
                        break;
                    case 3:
                        this.TabD.Tag = FileURL.Text;                                                      //タブの内部情報へ読み込みファイルのパスをキープ
                        this.ListText4.Text = text.Trim();      //{}除外した文字列を表示
                        this.Memo4.Text = Regex.Replace(memo, @"(\{|\})", "").Trim();       //{}を非打ち文字列に置き換えてキープ
                        break;
                    case 4:
                        this.TabE.Tag = FileURL.Text;
                        this.ListText5.Text = text.Trim();
                        this.Memo5.Text = Regex.Replace(memo, @"(\{|\})", "").Trim();
                        break;
                }

                    //マウスカーソルを元に戻す                  //if文の外だとある程度時間かかる処理に意味ないかも
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;     //追加必要：ウインドウズのフォーム
            }
        }

        /// <summary>
        /// Writes the selected tab's list and memo to the path in its Tag, first asking for a path
        /// when FileURL is empty; SectFileSaveEnd calls it and reads FileURL afterwards to tell
        /// whether the save went ahead.
        /// </summary>
        private void FileSave_Btn_Click(object sender, RoutedEventArgs e)
        {
            // An empty FileURL means the selected tab has no file yet; when it is not empty the
            // write target is the tab's Tag, which loading, tab switching and this method keep
            // equal to FileURL.
            if (FileURL.Text == "")      //保存先未指定なら
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog1.Title = "保存";
                saveFileDialog1.Filter = "テキストファイル(*.txt)|*.txt";
                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FileURL.Text = saveFileDialog1.FileName;

                    switch (TabLists.SelectedIndex)     //上から数えて何タブ目が選択されてるかで分岐
                    {
                        case 0:
                            // Storing the chosen path in the Tag makes the next save of this tab
                            // go straight to the file without a dialog.
                            this.TabA.Tag = FileURL.Text;      //選択されているタブ　　    //新規にファイル名指定してる場合はTagのFileNameを保存をクリックしたときに現在のFileNameに書き替える
                            break;
                        case 1:
                            this.TabB.Tag = FileURL.Text;
                            break;
                        case 2:
                            this.TabC.Tag = FileURL.Text;
                            break;
                        case 3:
                            this.TabD.Tag = FileURL.Text;
                            break;
                        case 4:
                            this.TabE.Tag = FileURL.Text;
                            break;
                    }
                }
                else
                { return; }
            }

            //マウスカーソルを待機カーソルに　　　     //Windowsで1秒以下の処理だとマウスカーソル切り替わらないみたいw
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;    //現在のicoファイルを返すような動きで使われるっぽいで。

            //テキストに値があるなら保存に行く
            switch (TabLists.SelectedIndex)     //上から数えて何タブ目が選択されてるかで分岐
            {
                case 0:
                    // Braces in the list and memo become ? so the only pair in the file is the one
                    // wrapping the memo, which the greedy load pattern then finds intact; list
                    // "a{b" with memo "m}" is written as "a?b{m?}". WriteAllText without an
                    // encoding writes UTF-8 without a byte order mark and overwrites any existing
                    // file.
                    System.IO.File.WriteAllText(this.TabA.Tag as string, Regex.Replace(ListText.Text, @"(\{|\})", "?") + "{" + Regex.Replace(this.Memo.Text, @"(\{|\})", "?") + "}");      //string型にキャストして置き換えてタブAの内部情報のパスに書き込む    //「{}」は全部「？」に置き換える
                    break;
                case 1:
                    System.IO.File.WriteAllText(this.TabB.Tag as string, Regex.Replace(ListText2.Text, @"(\{|\})", "?") + "{" + Regex.Replace(this.Memo2.Text, @"(\{|\})", "?") + "}");      //string型にキャストして入れる
                    break;
                case 2:
                    System.IO.File.WriteAllText(this.TabC.Tag as string, Regex.Replace(ListText3.Text, @"(\{|\})", "?") + "{" + Regex.Replace(this.Memo3.Text, @"(\{|\})", "?") + "}");      //string型にキャストして入れる
                    break;
                case 3:
                    System.IO.File.WriteAllText(this.TabD.Tag as string, Regex.Replace(ListText4.Text, @"(\{|\})", "?") + "{" + Regex.Replace(this.Memo4.Text, @"(\{|\})", "?") + "}");      //string型にキャストして置き換えてタブDの内部情報のパスに書き込む    //「{}」は全部「？」に置き換える
                    break;
                case 4:
                    System.IO.File.WriteAllText(this.TabE.Tag as string, Regex.Replace(ListText5.Text, @"(\{|\})", "?") + "{" + Regex.Replace(this.Memo5.Text, @"(\{|\})", "?") + "}");      //string型にキャストして入れる
                    break;
            }

            //マウスカーソルを元に戻す            //if文の外だとある程度時間かかる処理に意味ない
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;     //追加に必要な情報格納されているライブラリ：Windowsフォームライブラリ
        }

        /// <summary>
        /// Sorts the selected tab's lines ascending or descending according to the ListStyle choice
        /// and writes them back joined by CRLF.
        /// </summary>
        private void ListStyle_Btn_Click(object sender, RoutedEventArgs e)
        {
            //マウスカーソルを待機カーソルに　　　     //Windowsで1秒以下の処理だとマウスカーソル切り替わらないみたいw
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;    //現在のicoファイルを返すような動きで使われるっぽいで。

            //操作対象
            TextBox target = null;
            //タブによって対象変更
            if (TabLists.SelectedIndex == 0)
            { target = ListText; }
            if (TabLists.SelectedIndex == 1)
            { target = ListText2; }
            if (TabLists.SelectedIndex == 2)
            { target = ListText3; }
            if (TabLists.SelectedIndex == 3)
            { target = ListText4; }
            if (TabLists.SelectedIndex == 4)
            { target = ListText5; }

            //1行ごとにリストへ格納し直し
            StringReader text = new StringReader(target.Text);
            // StringReader.ReadLine accepts CR, LF or CRLF endings and strips them; Peek returns
            // -1 at the end, so "b\na\n" yields two lines rather than a trailing empty one, and
            // empty text yields an empty list.
            List<string> list = new List<string>();
            while (text.Peek() > -1)
            {
                list.Add(text.ReadLine());
            }
            text.Close();      //使い終わったら捨てる

            //タイプ別に分岐
            switch (ListStyle.SelectedIndex)
            {
                // Any ListStyle index other than 0 or 1 keeps the order, yet the lines are still
                // rewritten below, which turns every line break into CRLF and drops a final line
                // break.
                case 0:
                    // The parameterless Sort uses the default string comparer, which compares by
                    // the current culture rather than ordinally.
                    list.Sort();     //格納したリストを五十音順(あいうえお順)に整列
                    break;
                case 1:
                    list.Sort();     //格納したリストを50音順(あいうえお順)に整列
                    // Descending order is the ascending sort reversed.
                    list.Reverse();     //リストの内部の各要素を逆順にたなおし
                    break;
            }

            //出力     //改行を残してるので作業場所を変更する際は注意
            target.Clear();
            // Builds the text by repeated concatenation with one CRLF after each line; for
            // ["a","b"] this gives "a\r\nb\r\n".
            string TextEdit = "";       //文字列初期化用
            foreach (string temp in list)      //並べ替えたリストからテキストへ書き戻す
            {
                TextEdit = TextEdit + temp + "\r\n";
            }

            // Removes only the last CRLF, so the example becomes "a\r\nb"; a blank final line
            // keeps its separator, as ["a",""] ends as "a\r\n".
            target.Text = Regex.Replace(TextEdit, @"\r\n$", "");     //textに戻すのは最後に行う。


            //マウスカーソルを元に戻す            //if文の外だとある程度時間かかる処理に意味ない
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Stores a FontFamily built from the combo box's text in the application settings, which
        /// are written to disk only when the window closes.
        /// </summary>
        private void FontCange_Btn_Click(object sender, RoutedEventArgs e)    //フォント切替ボタン押したとき
        {
            // Skipped while the combo box has no items; otherwise its displayed text is taken as
            // the family name.
            if (FontSelection_Combo.HasItems)   //コンボボックスの項目を云々
            {
                Properties.Settings.Default.FontFamily = new FontFamily(FontSelection_Combo.Text);
            }
        }

        /// <summary>
        /// Generates RunCount output lines from the RunTextBox template, replacing {A1} to {A5}
        /// with random lines of tab A, {B1} to {B5} with tab B, and so on through E, and shows them
        /// one per line in RunListText.
        /// </summary>
        private void RunBtn_Click(object sender, RoutedEventArgs e)
        {
            //マウスカーソルを待機カーソルに　　　     //Windowsで1秒以下の処理だとマウスカーソル切り替わらないみたいw
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;    //現在のicoファイルを返すような動きで使われるっぽいで。

            //変数
            string runTxt = RunTextBox.Text;
            List<string> runList = new List<string>();
            List<string> itemlist = null;
            // One Random instance serves every pick, so successive picks across the loop continue
            // a single sequence.
            Random rnd = new Random();

            // Empty or non-numeric text counts as zero; zero or a negative value yields no output.
            int.TryParse(RunCount.Text, out int runCount);
            for (int i = 0; i < runCount; i++)     //入力された回数繰り返し
            {
                // The template is reloaded each round so every output starts from the unreplaced
                // placeholders; the tab lists are also re-read each round, though their texts do
                // not change within one click.
                runTxt = RunTextBox.Text;
                //置換元テキストをリストに格納
                itemlist = GetRunList(ListText.Text);
                //空リスト以上状態（値が1つ以上入っている）なら置換実行
                if (itemlist.Count > 0)
                {
                    //改札後の文字列からランダムにを抽出して置き換える
                    runTxt = runTxt.Replace("{A1}", itemlist[rnd.Next(itemlist.Count)]);
                    // Each Replace substitutes all occurrences of one placeholder with a single
                    // line drawn before the call, so "{A1} {A1}" repeats one line while {A1} and
                    // {A2} draw independently and can coincide; a draw is made even when the
                    // placeholder is absent. Blank lines in the list can be drawn and yield empty
                    // text.
                    runTxt = runTxt.Replace("{A2}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{A3}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{A4}", itemlist[rnd.Next(itemlist.Count)]);
                    // Only indexes 1 to 5 are recognised, so a placeholder such as {A6} stays as
                    // literal text in the output.
                    runTxt = runTxt.Replace("{A5}", itemlist[rnd.Next(itemlist.Count)]);
                }
                else
                {
                    //空リスト状態（値がない状態）なら、文字列中の置き換え先を消去
                    runTxt = Regex.Replace(runTxt, @"(\{A1\}|\{A2\}|\{A3\}|\{A4\}|\{A5\})", "");
                }

                // Tabs are processed A to E on the partly replaced text, so a drawn line that
                // contains a later tab's placeholder, such as {B1} inside a tab A line, is
                // replaced in turn, while an earlier tab's placeholder inside a later line stays
                // literal.
                itemlist = GetRunList(ListText2.Text);
                if (itemlist.Count > 0)
                {
                    //置換実行
                    runTxt = runTxt.Replace("{B1}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{B2}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{B3}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{B4}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{B5}", itemlist[rnd.Next(itemlist.Count)]);
                }
                else
                {
                    //空リスト状態（値がない状態）なら、文字列中の置き換え先を消去
                    runTxt = Regex.Replace(runTxt, @"(\{B1\}|\{B2\}|\{B3\}|\{B4\}|\{B5\})", "");
                }

                itemlist = GetRunList(ListText3.Text);
                if (itemlist.Count > 0)
                {
                    //置換実行
                    runTxt = runTxt.Replace("{C1}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{C2}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{C3}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{C4}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{C5}", itemlist[rnd.Next(itemlist.Count)]);
                }
                else
                {
                    //空リスト状態（値がない状態）なら、文字列中の置き換え先を消去
                    runTxt = Regex.Replace(runTxt, @"(\{C1\}|\{C2\}|\{C3\}|\{C4\}|\{C5\})", "");
                }

                itemlist = GetRunList(ListText4.Text);
                if (itemlist.Count > 0)
                {
                    //改札後の文字列からランダムにを抽出して置き換える
                    runTxt = runTxt.Replace("{D1}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{D2}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{D3}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{D4}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{D5}", itemlist[rnd.Next(itemlist.Count)]);
                }
                else
                {
                    //空リスト状態（値がない状態）なら、文字列中の置き換え先を消去
                    runTxt = Regex.Replace(runTxt, @"(\{D1\}|\{D2\}|\{D3\}|\{D4\}|\{D5\})", "");
                }

                itemlist = GetRunList(ListText5.Text);
                if (itemlist.Count > 0)
                {
                    //置換実行
                    runTxt = runTxt.Replace("{E1}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{E2}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{E3}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{E4}", itemlist[rnd.Next(itemlist.Count)]);
                    runTxt = runTxt.Replace("{E5}", itemlist[rnd.Next(itemlist.Count)]);
                }
                else
                {
                    //空リスト状態（値がない状態）なら、文字列中の置き換え先を消去
                    runTxt = Regex.Replace(runTxt, @"(\{E1\}|\{E2\}|\{E3\}|\{E4\}|\{E5\})", "");
                }


                runList.Add(runTxt);
            }


            // Output is cleared and rebuilt on every click rather than appended to, so a count of
            // zero leaves it empty.
            RunListText.Clear();    //置換表示場所クリア


            foreach (string line in runList)    //回した数だけ生成物を出力
            {
                // Each result is followed by CRLF, so the output ends with a line break and a
                // multi-line template makes each result span several lines.
                RunListText.AppendText(line + "\r\n");

            }


            //マウスカーソルを元に戻す            //if文の外だとある程度時間かかる処理に意味ない
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;    //戻すのデフォルトアイコンで大丈夫

        }

        /// <summary>
        /// Splits text into lines the same way as the sort and duplicate handlers: endings
        /// stripped, no entry for a trailing line break, and an empty string for each blank line in
        /// between; empty text gives an empty list, which RunBtn_Click treats as having no
        /// candidates.
        /// </summary>
        private List<string> GetRunList(string txt)    //置換実行データ作成用
        {
            StringReader text = new StringReader(txt);
            List<string> list = new List<string>();
            while (text.Peek() > -1)
            {
                list.Add(text.ReadLine());
            }
            text.Close();      //使い終わったら捨てる

            return list;
        }

        /// <summary>
        /// Shows the newly selected tab's stored path in FileURL, so the save button targets that
        /// tab's file or prompts when it has none; a tab that never received a path has a null Tag.
        /// </summary>
        private void TabLists_SelectionChanged(object sender, SelectionChangedEventArgs e)    //タブ切替時  //URL表記変更処理
        {
            switch (TabLists.SelectedIndex)
            {
                case 0:
                    FileURL.Text = TabA.Tag as string;    //タグの保存先をURL欄表記に
                    break;
                case 1:
                    FileURL.Text = TabB.Tag as string;    //タグの保存先をURL欄表記に
                    break;
                case 2:
                    FileURL.Text = TabC.Tag as string;    //タグの保存先をURL欄表記に
                    break;
                case 3:
                    FileURL.Text = TabD.Tag as string;    //タグの保存先をURL欄表記に
                    break;
                case 4:
                    FileURL.Text = TabE.Tag as string;    //タグの保存先をURL欄表記に
                    break;
            }
        }

        /// <summary>
        /// Removes duplicate lines from the selected tab's list, keeping the first occurrence of
        /// each in its original position, then writes the lines back joined by CRLF as the sort
        /// handler does.
        /// </summary>
        private void Line_Del_Click(object sender, RoutedEventArgs e)
        {
            //マウスカーソルを待機カーソルに　　　     //Windowsで1秒以下の処理だとマウスカーソル切り替わらないみたいw
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;    //現在のicoファイルを返すような動きで使われるっぽいで。

            //操作対象
            TextBox target = null;
            //タブによって対象変更
            if (TabLists.SelectedIndex == 0)
            { target = ListText; }
            if (TabLists.SelectedIndex == 1)
            { target = ListText2; }
            if (TabLists.SelectedIndex == 2)
            { target = ListText3; }
            if (TabLists.SelectedIndex == 3)
            { target = ListText4; }
            if (TabLists.SelectedIndex == 4)
            { target = ListText5; }

            //1行ごとにリストへ格納し直し
            StringReader text = new StringReader(target.Text);
            List<string> list = new List<string>();
            while (text.Peek() > -1)
            {
                list.Add(text.ReadLine());
            }
            text.Close();      //使い終わったら捨てる

            //重複行削除
            list = list.Distinct().ToList();     //LINQで重複行の削除


            //出力     //改行を残してるので作業場所を変更する際は注意
            target.Clear();     //対象項目初期化

            string TextEdit = "";       //文字列初期化用
            // Distinct uses ordinal, case-sensitive string equality, so "a", "A" and "a " all
            // stay; ["b","a","b"] has become ["b","a"] before this rebuild.
            foreach (string temp in list)      //並べ替えたリストからテキストへ書き戻す
            {
                TextEdit = TextEdit + temp + "\r\n";
            }

            // Drops only the final CRLF, as in ListStyle_Btn_Click.
            target.Text = Regex.Replace(TextEdit, @"\r\n$", "");     //textに戻すのは最後に行う。


            //マウスカーソルを元に戻す            //if文の外だとある程度時間かかる処理に意味ない
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        }

        /// <summary>
        /// Saves the selected tab, then clears its path, list and memo. A cancelled save dialog
        /// leaves the path empty, and then nothing is cleared.
        /// </summary>
        private void SectFileSaveEnd(object sender, RoutedEventArgs e)    //セクション変更して保存し、以降のファイル情報を削除する
        {
            //保存処理実行
            FileSave_Btn_Click(sender, e);
            // FileURL is empty here only when the save dialog was cancelled, because a successful
            // save either started with a path or has just stored the chosen one; returning keeps
            // the tab's contents.
            if (FileURL.Text == "")
            { return; }

            //共通箇所初期化
            FileURL.Text = "";      //URL欄を操作して以下に反映

            //選択タブ分けで以下を実行
            switch (TabLists.SelectedIndex)
            {
                case 0:
                    // FileURL was just set to empty, so the Tag becomes an empty string rather
                    // than null; the next save then prompts, and SetingSave writes an empty field
                    // for this slot.
                    this.TabA.Tag = FileURL.Text;
                    this.ListText.Clear();      //テキストを初期状態へ
                    this.Memo.Clear();      //メモも初期状態へ
                    break;
                case 1:
                    this.TabB.Tag = FileURL.Text;
                    this.ListText2.Clear();
                    this.Memo2.Clear();
                    break;
                case 2:
                    this.TabC.Tag = FileURL.Text;
                    this.ListText3.Clear();
                    this.Memo3.Clear();
                    break;
                case 3:
                    this.TabD.Tag = FileURL.Text;
                    this.ListText4.Clear();
                    this.Memo4.Clear();
                    break;
                case 4:
                    this.TabE.Tag = FileURL.Text;
                    this.ListText5.Clear();
                    this.Memo5.Clear();
                    break;
            }



        }

        /// <summary>
        /// Writes the five tab paths, the run template and the run count to a .plini file as seven
        /// comma-separated fields, with commas inside paths and template replaced by
        /// {PlainListerCOMMA} so SetingLoad can split on commas and restore them. A null Tag gives
        /// an empty field, because ?. yields null and concatenation treats null as empty: a tab A
        /// path a.txt, no other paths, template "x,y" and count 3 give
        /// "a.txt,,,,,x{PlainListerCOMMA}y,3".
        /// </summary>
        private void SetingSave(object sender, RoutedEventArgs e)    //設定保存処理
        {
            //文章構成＝URL：・・・,URL・・・,置換実行文字列
            string temp =
                (this.TabA.Tag as string)?.Replace(",", "{PlainListerCOMMA}") + "," +
                (this.TabB.Tag as string)?.Replace(",", "{PlainListerCOMMA}") + "," +
                (this.TabC.Tag as string)?.Replace(",", "{PlainListerCOMMA}") + "," +
                (this.TabD.Tag as string)?.Replace(",", "{PlainListerCOMMA}") + "," +
                (this.TabE.Tag as string)?.Replace(",", "{PlainListerCOMMA}") + "," +
                this.RunTextBox.Text.Replace(",", "{PlainListerCOMMA}") + "," +     //置換前のものを、一時書き換え（メモ欄の記述に安易に入れられないように、元に戻す際は),へ戻すように。
                this.RunCount.Text;

            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.Title = "保存";
            saveFileDialog1.Filter = "抽出設定ファイル(*.plini)|*.plini";
            // Cancelling discards the built string; otherwise the file is overwritten as UTF-8
            // without a byte order mark.
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                System.IO.File.WriteAllText(saveFileDialog1.FileName, temp);
            }
        }

        /// <summary>
        /// Reads a .plini file written by SetingSave, restores each tab whose stored path is
        /// non-empty and still exists, then the template and count, and finally refreshes FileURL
        /// for the selected tab.
        /// </summary>
        private void SetingLoad(object sender, RoutedEventArgs e)    //設定読み込み処理
        {
            System.Windows.Forms.OpenFileDialog fileOpenDlg = new System.Windows.Forms.OpenFileDialog();
            fileOpenDlg.Title = "開く";
            fileOpenDlg.Filter = "抽出設定ファイル(*.plini)|*.plini";
            if (fileOpenDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //マウスカーソルを待機カーソルに　　　     //Windowsで1秒以下の処理だとマウスカーソル切り替わらないみたいw
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;    //現在のicoファイルを返すような動きで使われるっぽいで。

                //読み込んどいた情報を,そろえて配列化
                string[] temp = ReadTextFile(fileOpenDlg.FileName).Split(',').Select(o => o.Replace("{PlainListerCOMMA}", ",")).ToArray();
                // The split above yields paths at indexes 0 to 4, the template at 5 and the count
                // at 6, with escaped commas already turned back; the indexing below expects at
                // least those seven fields. The settings file itself goes through ReadTextFile, so
                // it is decoded the same way as list files.
                string tabTemp;

                //Slotfile、[1]の分が有効なら
                if (temp[0] != "" && File.Exists(temp[0]))
                {
                    //Tagに代入
                    this.TabA.Tag = temp[0];

                    //文字列呼び出し
                    tabTemp = ReadTextFile(temp[0]);

                    //上側の打ち込み項目
                    //{}除外した文字列を表示
                    this.ListText.Text = Regex.Replace(tabTemp, @"\{.*\}", "", RegexOptions.Singleline);

                    //メモ欄
                    //{}の中だけを抜粋して置換
                    string memo = Regex.Match(tabTemp, @"\{.*\}", RegexOptions.Singleline).Value;      //{メモ}の文字列抽出  //{}付きの文字列を取得して
                    // With no brace block the match is empty and the memo is cleared, as with the
                    // open button. Unlike loading through the open button, the list text here is
                    // not trimmed.
                    this.Memo.Text = memo == "" ? "" : memo.Substring(1, memo.Length - 2);       //メモから中括弧を抜く
                }
                //Slotfile、[2]の分が有効なら
                if (temp[1] != "" && File.Exists(temp[1]))
                {
                    //Tagに代入
                    this.TabB.Tag = temp[1];

                    //文字列呼び出し
                    tabTemp = ReadTextFile(temp[1]);

                    //上側の打ち込み項目
                    //{}除外した文字列を表示
                    this.ListText2.Text = Regex.Replace(tabTemp, @"\{.*\}", "", RegexOptions.Singleline);

                    //メモ欄
                    //{}の中だけを抜粋して置換
                    string memo = Regex.Match(tabTemp, @"\{.*\}", RegexOptions.Singleline).Value;      //{メモ}の文字列抽出  //{}付きの文字列を取得して
                    // A slot whose path is empty or no longer exists leaves that tab's Tag, list
                    // and memo as they were. Only the first and last characters of the match are
                    // cut, so inner braces stay: "{x}\nc{y}" gives "x}\nc{y", where the open
                    // button gives "x\ncy"; files written by FileSave_Btn_Click hold a single
                    // pair, so both give the same memo.
                    this.Memo2.Text = memo == "" ? "" : memo.Substring(1, memo.Length - 2);       //メモから中括弧を抜く
                }
                //Slotfile、[3]の分が有効なら
                if (temp[2] != "" && File.Exists(temp[2]))
                {
                    //Tagに代入
                    this.TabC.Tag = temp[2];

                    //文字列呼び出し
                    tabTemp = ReadTextFile(temp[2]);

                    //上側の打ち込み項目
                    //{}除外した文字列を表示
                    this.ListText3.Text = Regex.Replace(tabTemp, @"\{.*\}", "", RegexOptions.Singleline);

                    //メモ欄
                    //{}の中だけを抜粋して置換
                    string memo = Regex.Match(tabTemp, @"\{.*\}", RegexOptions.Singleline).Value;      //{メモ}の文字列抽出  //{}付きの文字列を取得して
                    this.Memo3.Text = memo == "" ? "" : memo.Substring(1, memo.Length - 2);       //メモから中括弧を抜く
                }
                //Slotfile、[4]の分が有効なら
                if (temp[3] != "" && File.Exists(temp[3]))
                {
                    //Tagに代入
                    this.TabD.Tag = temp[3];

                    //文字列呼び出し
                    tabTemp = ReadTextFile(temp[3]);

                    //上側の打ち込み項目
                    //{}除外した文字列を表示
                    this.ListText4.Text = Regex.Replace(tabTemp, @"\{.*\}", "", RegexOptions.Singleline);

                    //メモ欄
                    //{}の中だけを抜粋して置換
                    string memo = Regex.Match(tabTemp, @"\{.*\}", RegexOptions.Singleline).Value;      //{メモ}の文字列抽出  //{}付きの文字列を取得して
                    this.Memo4.Text = memo == "" ? "" : memo.Substring(1, memo.Length - 2);       //メモから中括弧を抜く
                }
                //Slotfile、[5]の分が有効なら
                if (temp[4] != "" && File.Exists(temp[4]))
                {
                    //Tagに代入
                    this.TabE.Tag = temp[4];

                    //文字列呼び出し
                    tabTemp = ReadTextFile(temp[4]);

                    //上側の打ち込み項目
                    //{}除外した文字列を表示
                    this.ListText5.Text = Regex.Replace(tabTemp, @"\{.*\}", "", RegexOptions.Singleline);

                    //メモ欄
                    //{}の中だけを抜粋して置換
                    string memo = Regex.Match(tabTemp, @"\{.*\}", RegexOptions.Singleline).Value;      //{メモ}の文字列抽出  //{}付きの文字列を取得して
                    this.Memo5.Text = memo == "" ? "" : memo.Substring(1, memo.Length - 2);       //メモから中括弧を抜く
                }

                //置換実行文字
                RunTextBox.Text = temp[5];     //,へ戻したものを表示
                //回数
                RunCount.Text = temp[6];

                //タブによって異なるURL指定
                switch (TabLists.SelectedIndex)
                {
                    // The selected tab's Tag may have just been replaced, so FileURL is refreshed
                    // to keep a following save aimed at the loaded file.
                    case 0:
                        this.FileURL.Text = TabA.Tag as string;      //タグの中のpath → Url欄
                        break;
                    case 1:
                        this.FileURL.Text = TabB.Tag as string;      //タグの中のpath → Url欄
                        break;
                    case 2:
                        this.FileURL.Text = TabC.Tag as string;      //タグの中のpath → Url欄
                        break;
                    case 3:
                        this.FileURL.Text = TabD.Tag as string;      //タグの中のpath → Url欄
                        break;
                    case 4:
                        this.FileURL.Text = TabE.Tag as string;      //タグの中のpath → Url欄
                        break;
                }

                //マウスカーソルを元に戻す            //if文の外だとある程度時間かかる処理に意味ない
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Key, mouse-move and text-change events of a list box all refresh the line status so it
        /// follows the caret.
        /// </summary>
        private void ListText_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ListTextLineCount(sender);
        }

        private void ListText_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)     //カーソル位置の行を表示するように.テキストボックスの上に重なってるやつにも反応してるがトリガーが変わるだけで機能は変わらなかった。
        {
            ListTextLineCount(sender);
        }

        private void ListText_TextChanged(object sender, TextChangedEventArgs e)
        {
            ListTextLineCount(sender);
        }

        /// <summary>
        /// Writes the caret position as current line over total lines; the status label is chosen
        /// by the selected tab, not by which box raised the event.
        /// </summary>
        private void ListTextLineCount(object sender)     //テキスト内容を個数にして書き込み
        {
            TextBox val = sender as TextBox;
            switch (TabLists.SelectedIndex)      //内容を込みで表記
            {
                case 0:
                    // GetLineIndexFromCharacterIndex is zero-based, hence the +1: a caret on the
                    // third of five lines shows "3/5行". LineCount reports -1 while the box has no
                    // layout yet.
                    ListLineStatus.Content = val.GetLineIndexFromCharacterIndex(val.CaretIndex) + 1 + "/" + val.LineCount + "行";
                    break;
                case 1:
                    ListLineStatus2.Content = val.GetLineIndexFromCharacterIndex(val.CaretIndex) + 1 + "/" + val.LineCount + "行";
                    break;
                case 2:
                    ListLineStatus3.Content = val.GetLineIndexFromCharacterIndex(val.CaretIndex) + 1 + "/" + val.LineCount + "行";
                    break;
                case 3:
                    ListLineStatus4.Content = val.GetLineIndexFromCharacterIndex(val.CaretIndex) + 1 + "/" + val.LineCount + "行";
                    break;
                case 4:
                    ListLineStatus5.Content = val.GetLineIndexFromCharacterIndex(val.CaretIndex) + 1 + "/" + val.LineCount + "行";
                    break;
            }
        }

        /// <summary>
        /// Shows a fixed message box in place of a manual.
        /// </summary>
        private void Manual_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.MessageBox.Show("マニュアル完成までお待ちください。");
        }

        /// <summary>
        /// Persists application settings, including the FontFamily set by FontCange_Btn_Click, when
        /// the window is closing; list contents are not saved here.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)    //ウィンドウ（アプリケーション）終了時
        {
            PlainLister.Properties.Settings.Default.Save();     //保存
        }
    }
}
