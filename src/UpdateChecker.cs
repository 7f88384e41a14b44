/*
 * Decides whether an update is available by comparing the first line of a local version file with
 * the first line of a version file downloaded from a server. checkVersion runs the local read, the
 * download and the comparison in that order. The later steps read the two string fields that the
 * earlier steps fill in. Missing local data and a detected update both show a dialog, while a
 * download failure returns false silently.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace GameConfig
{
    class UpdateChecker
    {
        //バージョン格納文字列
        private string nowVersion = "";
        private string serverVersion = "";

        public bool checkVersion()
        {
            // Each step runs only if the previous one returned true, so the result is true only
            // when both versions were read and they differ.
            if (checkNowVersion() &&
               checkServerVersion() &&
               compareVersion()) return true;

            return false;
        }

        private bool checkNowVersion()
        {
            //ファイルの存在チェック
            if (!File.Exists("cfgdata/update/now/version.key"))
            {
                MessageBox.Show("バージョンファイルがありません。\n"+
                                "手動でバージョンアップを実施してください。",
                                "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else
            {
                //ファイルオープン
                using (Stream readfs = File.OpenRead("cfgdata/update/now/version.key"))
                using (StreamReader reader = new StreamReader(readfs, Encoding.GetEncoding("UTF-8")))
                {
                    // Only the first line is kept. An empty file leaves nowVersion null.
                    nowVersion = reader.ReadLine();
                }
            }

            return true;
        }

        private bool checkServerVersion()
        {
            //バージョン取得
            try
            {
                using (WebClient req = new WebClient())
                {
                    // Any exception during the download, such as a network error, ends the check
                    // with false.
                    req.DownloadFile("http://updates.example/app/version/version.key",
                                    "cfgdata/update/tmp/version.key");
                }
            }
            catch (Exception)
            {
                //接続エラー
                return false;
            }

            //ファイルのチェック
            using (Stream readfs = File.OpenRead("cfgdata/update/tmp/version.key"))
            using (StreamReader reader = new StreamReader(readfs, Encoding.GetEncoding("UTF-8")))
            {
                // This read is outside the try, so a failure opening the downloaded file
                // propagates to the caller.
                serverVersion = reader.ReadLine();
            }

            //成功
            return true;
        }

        private bool compareVersion()
        {
            //バージョンの比較
            if (nowVersion != serverVersion)
            {
                MessageBox.Show("新しいバージョンがダウンロード可能です！\n" +
                                "ダウンロードページにジャンプしますので、" +
                                "アップデートを実施してください。\n\n" +
                                "現行バージョン：" + nowVersion + "\n" +
                                "最新バージョン：" + serverVersion,
                                "Information",
                                MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return true;
            }

            return false;
        }
    }
}
