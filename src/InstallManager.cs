/*
 * Unpacks bundled resources into the writable resource directory, writing one file per frame
 * behind a progress screen. Install reads the fl_N file lists, sums their sizes and queues the
 * file entries. Update then drives a status machine: it loads one packed blob, slices each file
 * out of it in list order, writes the file and moves to the next until all are done. Finish writes
 * the lists and build.dat, so a later start with the same build time skips installation. A failed
 * write stops the machine and opens a dialog that quits the game.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class InstallManager : MonoBehaviour {

	/// <summary>
	/// Left at 0, so it is the idle state: Update has no branch for it, and a failed write returns
	/// here to halt the machine.
	/// </summary>
	int STATUS_INIT;
	int STATUS_READZIP = 1;
	int STATUS_WAITING = 2;
	int STATUS_READ = 3;
	int STATUS_WRITE = 4;
	int STATUS_NEXT = 5;
	/// <summary>
	/// Once this is reached, Update calls control.CheckUpdate on every frame for as long as the
	/// game stays in the install state.
	/// </summary>
	public static int STATUS_FINISH = 6;

	int status;
	int currentFileIndex;
	/// <summary>
	/// Bytes written so far. It also serves as the read offset into zipFileData, because the blob
	/// holds the files back to back in list order.
	/// </summary>
	int currentInstallSize;
	int maxInstallSize;

	int lengthStr;
	int sizeStr;

	List<MyFileInfo> fileInfo = new List<MyFileInfo>();
	byte[] zipFileData;
	byte[] fileData;
	TextAsset asset;
	Dictionary<int,string[]> allFileLists = new Dictionary<int,string[]>();
	
	Control control;

	public void SetControl(Control control)
	{
		this.control = control;
	}

	// Use this for initialization
	void Start () {
		status = STATUS_INIT;
	}
	
	// Update is called once per frame
	void Update () {
		if(Control.gameStatus != Control.STATUS_INSTALL)
		{
			return;
		}
		
		if(status == STATUS_READZIP)
		{
			HandlerReadZipFile();
		}
		else if(status == STATUS_READ)
		{
			HandlerReadFile();
		}
		else if(status == STATUS_WRITE)
		{
            HandlerWriteFile();
		}
		else if(status == STATUS_NEXT)
		{
			HandlerNextFile();
		}
		else if(status == STATUS_FINISH)
		{
			control.CheckUpdate();
		}
	}
	
	void OnGUI()
	{
		if(Control.gameStatus != Control.STATUS_INSTALL)
		{
			return;
		}

		GUI.matrix = GUIManager.gui_matrix;

		if(status == STATUS_READZIP || status == STATUS_WAITING)
		{
			string tempStr = "正在解压资源，不会产生网络流量，请稍候...";
			
			Graphics.DrawBlackSideString(420, 30, tempStr);
		}
		else
		{
			string tempStr = "正在安装资源，不会产生网络流量，请稍候...";

			Graphics.DrawBlackSideString(420, 30, tempStr);
			
			Rect imgpos = new Rect(183,357,914,25);
			Rect imgpos1 = new Rect(208,361,865,11);
			
			Rect tempImagetest = new Rect(113,236,176,160);
			
			GUI.Label(new Rect(2, Screen.height-38*Utils.scaleY, 300*Utils.scaleX, 30*Utils.scaleY), string.Format("安装：{0}M / {1}M", GetCurrentInstallSizeString(), GetMaxInstallSizeString()), CommonText.str20leftStyles[0]);
			
			// Both getters return double, so the division is not integer division; for example, 5
			// MB written of 20 MB gives 25.
			float per = (float)(GetCurrentInstallSize() / GetMaxInstallSize() * 100);
			
			Graphics.DrawProcessingBar(imgpos, imgpos1, tempImagetest, per, 100);
			
			GUI.Label(new Rect(Screen.width-80*Utils.scaleX, Screen.height-38*Utils.scaleY, 80*Utils.scaleX, 30*Utils.scaleY), ((int)per).ToString()+"%", CommonText.str20leftStyles[0]);
		}
	}
	
	/// <summary>
	/// Returns false without queuing anything when build.dat already matches Config.buildTime.
	/// Otherwise it starts the machine at STATUS_READZIP.
	/// </summary>
	public bool Install()
	{
		if(IsInstalled())
		{
			return false;
		}
		
		bool isTrue = true;
		int index = 0;
		
		// Loads fl_0, fl_1 and so on until one is missing, so the list numbers must be consecutive
		// from 0.
		while(isTrue)
		{
			TextAsset assettemp = (TextAsset)Resources.Load("AllRes/fl_" + index, typeof(TextAsset));
			
			if(assettemp == null)
			{
				isTrue = false;
			}
			else
			{
				// The layout is a count, then a total size, then name/postfix/size triples. The
				// last split entry is left out of newStrs and of the loop.
				string[] tempStrs = assettemp.text.Split('\n');
				
				string[] newStrs = new string[tempStrs.Length - 1];
				
				string tempstr = tempStrs[0].Trim();
				lengthStr += int.Parse(tempstr);

				string tempstr1 = tempStrs[1].Trim();
				sizeStr += int.Parse(tempstr1);
				maxInstallSize = sizeStr;

				newStrs[0] = tempstr;
				newStrs[1] = tempstr1;
				
				// Example: the text "3\n100\na\nb\n10\n" splits into 6 entries, so newStrs has 5
				// and the loop runs once, with j = 2.
				for (int j = 2; j < tempStrs.Length - 1; j += 3)
				{
					string name = tempStrs[j].Trim();
					string postfix = tempStrs[j + 1].Trim();
					string size = tempStrs[j + 2].Trim();
					
					newStrs[j] = name;
					newStrs[j + 1] = postfix;
					newStrs[j + 2] = size;
					
					fileInfo.Add(new MyFileInfo(name, postfix, int.Parse(size))); 
				}
				
				tempStrs = null;
				
				Resources.UnloadAsset(assettemp);

				assettemp = null;

				// Add throws on a duplicate key, so Install must run only once per instance.
				allFileLists.Add(index, newStrs);
				
				index += 1;
			}
		}
		
		currentFileIndex = 0;
		currentInstallSize = 0;
		
		status = STATUS_READZIP;
		return true;
	}
	
	void HandlerReadZipFile()
	{
		StartCoroutine(LoadZipFile());
		// Switching to waiting stops Update from starting the coroutine again on the next frame.
		status = STATUS_WAITING;
	}
	IEnumerator LoadZipFile()
	{
		asset = (TextAsset)Resources.Load("AllRes/AllRes", typeof(TextAsset));
		zipFileData = asset.bytes;

		Resources.UnloadAsset(asset);

		asset = null;

		yield return null;

		status = STATUS_READ;
	}
	
	void HandlerReadFile2()
	{
		string path = "AllRes/";
		path += fileInfo[currentFileIndex].name;
		asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		fileData = asset.bytes;
		path = null;
		status = STATUS_WRITE;
	}

    void HandlerReadFile()
    {
        fileData = new byte[fileInfo[currentFileIndex].size];

        // With sizes 10 and 20, the second file is copied from offset 10, since HandlerWriteFile
        // has already added the first file's length.
        Array.Copy(zipFileData, currentInstallSize, fileData, 0, fileData.Length);

        status = STATUS_WRITE;
    }

    void HandlerWriteFile()
    {
        String path = Resource.S_DIR + fileInfo[currentFileIndex].name;

        try
        {
            // The existing file is removed first, because OpenWrite does not shrink a longer
            // existing file.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            FileStream fs = File.OpenWrite(path);

            fs.Write(fileData, 0, fileData.Length);

            fs.Flush();

            fs.Close();

            // The offset advances only after a successful write, which keeps the next slice
            // aligned.
            currentInstallSize += fileData.Length;

            fileData = null;

            status = STATUS_NEXT;
        }
		catch(Exception)
        {
			status = STATUS_INIT;
			InstallUpdateErrorQuestion installUpdateErrorQuestion = new InstallUpdateErrorQuestion(0);
			ShowInfoGUI noticegui = new ShowInfoGUI("安装失败！手机容量不足或者储存卡错误！", null);
			noticegui.SetGUIEvent(installUpdateErrorQuestion);
			Control.guiManager.OpenGUI(noticegui);
        }
    }

    void HandlerNextFile()
    {
        currentFileIndex += 1;

        // Once the index passes the last entry, Finish runs before the status is set to finish.
        if (currentFileIndex >= fileInfo.Count)
        {
            Finish();
            status = STATUS_FINISH;
            return;
        }

        status = STATUS_READ;
    }
	
	public int GetStatus()
	{
		return status;
	}
	
	public string GetCurrentInstallSizeString()
	{
		return (currentInstallSize / (1024f * 1024f)).ToString("f2");
	}
	
	public double GetCurrentInstallSize()
	{
		return currentInstallSize;
	}
	
	public string GetMaxInstallSizeString()
	{
		return (maxInstallSize / (1024f * 1024f)).ToString("f2");
	}
	
	public double GetMaxInstallSize()
	{
		return maxInstallSize;
	}
	
	bool IsInstalled()
	{
		return CheckBuildTime();
	}
	
	void Finish()
	{
		Control.InitAssetDir();
		
		Resource.LoadAllResourcesNameFromDat();

		// When no lists were read, this returns before build.dat is saved, so the next start
		// installs again.
		if(allFileLists != null && allFileLists.Count > 0)
		{
			foreach(KeyValuePair<int,string[]> kp in allFileLists)
			{
				List<string> tempList = new List<string>();
				
				for(int j = 0; j < kp.Value.Length; j++)
				{
					tempList.Add(kp.Value[j]);
				}

				// Each list is stored under the same index it was loaded from.
				string path = Resource.S_DIR + "client/fl_" + kp.Key + ".dat";

				if(File.Exists(path))
				{
					File.Delete(path);
				}

				File.WriteAllLines(path, tempList.ToArray());
				
				tempList.Clear();

				tempList = null;
			}
		}
		else
		{
			return;
		}
		
		// build.dat is written after the lists, so an interruption before this point leaves the
		// game uninstalled.
		SaveBuildTime();
		
		Control.updateManager.SaveResourceVer(Config.resourceVer);

		fileInfo = null;
		fileData = null;
		zipFileData = null;
	}
	
	public void SaveBuildTime()
	{
		string path = Resource.S_DIR + "client/build.dat";
		
		if(File.Exists(path))
		{
			File.Delete(path);
		}
		
		File.WriteAllLines(path, new string[]{Config.buildTime});
	}
	
	bool CheckBuildTime()
	{
		string path = Resource.S_DIR + "client/build.dat";
		
		if(!File.Exists(path))
		{
			return false;
		}
		
		StreamReader sr = new StreamReader(path);
		
		if(sr != null)
		{
			// An empty build.dat makes ReadLine return null, which is read as an empty version.
			string line = sr.ReadLine();
			// Only the first line is compared, with surrounding whitespace removed.
			string ver = line == null ? "" : line.Trim();
			
			sr.Close();

			sr = null;

			return ver.Equals(Config.buildTime);
		}
		else
		{
			return false;
		}
	}
}

public class InstallUpdateErrorQuestion : IGUIEvent
{
	int error;
	
	public InstallUpdateErrorQuestion(int error)
	{
		this.error = error;
	}
	
	/// <summary>
	/// OK and Cancel both close the dialog and quit.
	/// </summary>
	void Do()
	{
		Control.guiManager.CloseGUI();
		
		Control.QuitGame();
	}
	
	public void ProcessOK()
	{
		Do();
	}
	
	public void ProcessCancel()
	{
		Do();
	}
}

public class UpdateClientResourceQuestion : IGUIEvent
{
	bool isClient;
	
	public UpdateClientResourceQuestion(bool isclient)
	{
		isClient = isclient;
	}
	
	public void ProcessOK()
	{
		Control.guiManager.CloseGUI();
		
		// With isClient false, none of the client branches match, and control goes to DoUpdate.
		if(UpdateManager.clientUpdateType == UpdateUtil.UPDATE_TIPS && isClient)
		{
			Control.QuitGame();
		}
		else if(UpdateManager.clientUpdateType == UpdateUtil.UPDATE_URL && isClient)
		{
			DeviceInterface.CallURL(UpdateManager.REMOTE_URL);
			Control.QuitGame();
		}
		else if(Config.enableAnySDK && isClient)
		{
			if(UpdateManager.clientUpdateType == UpdateUtil.UPDATE_TIPS)
			{
				Control.QuitGame();
			}
			else if(UpdateManager.clientUpdateType == UpdateUtil.UPDATE_URL)
			{
				DeviceInterface.CallURL(UpdateManager.clientUpdateURL);
			}
		}
		else
		{
			Control.updateManager.DoUpdate(isClient, false);
		}
	}
	
	/// <summary>
	/// Cancel leaves the dialog open and does nothing.
	/// </summary>
	public void ProcessCancel()
	{
	}
}
