/*
 * Recognises input starting with "$" as a GM command and sends it to the server. If no GM list is
 * held yet, the command is kept in lastCommand and a list request (4000) is sent. When the reply
 * arrives, HandleGMListMessage builds gm and replays that command through IsGMInfo. Known commands
 * are matched by name and their arguments checked by type. They are then sent as message 4001 with
 * the matched id from tempId. A -1 list reply stored in resultOfList stops all handling until
 * ClearGM.
 */
using System;
using System.Text.RegularExpressions;

using UnityEngine;

public class GMSystemManager {

	//GM命令列表
	private GM gm = null;
	
	/*为了search做的变量*/
	private int tempId;
	
	/*剩余次数*/
	private short resultOfList;
	
	/*上次输入的没有发送的command字符串*/
	private string lastCommand = null;
	
	/*上次发送时用的分隔符*/
	bool lastSep = false;
	
	//检测是否是符合规则(负数,double,string)的GM命令
	//返回是否已经是符合GM的命令
	public bool IsGMInfo(string str,bool sepFlag)
	{
		bool res = false;
		//分割符
		char sep = sepFlag ? ' ' : (char)31;
		//规则字符串
		if(str.Trim().StartsWith("$")){
			//正则过滤这个字符串将多于1个的空格变为1个
			Regex regEx = new Regex(@"\s+");
			// Runs of whitespace become one space, so "$cmd   a  b" is read as "$cmd a b".
			str = regEx.Replace(str, @" ");
			if(resultOfList==0){
				//GM为空
				if(gm==null){
					// Kept so the list reply can replay it once gm is built.
					lastCommand = str;
					lastSep = sepFlag;
					HandleGMListMessage(true,null);
					MessageHandler.EnableSendingStatus(14000);
					// Counts as handled even though it is not validated yet.
					res = true;
				}else{
					string command = str.Substring(1);
					if(command.Trim().Equals("area",StringComparison.OrdinalIgnoreCase))
					{
						// Accepted with no action here.
						res = true;
					}else if(command.Trim().Equals("help",StringComparison.OrdinalIgnoreCase)){
						Control.guiManager.OpenGUI(new GMMainGUI(gm,this));
						res = true;
					}else if(IsValidGMCommand(command.Trim(),sep)){
						Message msg = new Message(4001);
						msg.PutInt(tempId);
						// The collapsed input, "$" included, goes out with the id that
						// IsValidGMCommand left in tempId.
						msg.PutString(str);
						HandleGMExecMessage(true,msg);
						msg = null;
						res = true;
					}
					// Cleared whether or not validation passed, so a replay happens only once.
					lastCommand = null;
					lastSep = false;
				}
			}else{
				// After a -1 list reply, commands are dropped and IsGMInfo returns false.
				lastCommand = null;
				lastSep = false;
			}
		}
		return res;
	}
	
	//清理GM
	public void ClearGM()
	{
		gm = null;
		resultOfList = 0;
	}
	
	//检查这个字符串的格式是否符合要求
	public bool IsValidGMCommand(string str,char sep)
	{
		bool res = false;
		// The name runs up to the first separator and the rest is the parameter string; e.g.
		// "additem 5 2" gives "additem" and "5 2", and with no separator cmdParam stays null.
		int i = str.IndexOf(sep);
		
		//命令名称
		string cmdName = null;
		//命令参数
		string cmdParam = null;
		bool notfound = true;
		if(i == -1){
			cmdName = str;
		}else{
			cmdName = str.Substring(0,i);
			cmdParam = str.Substring(i+1);
		}
		//查找命令
		foreach(GMGroup gmGroup in gm.GMGroupList){
			// Once a name matches, both loops stop, so the first matching item in list order wins.
			if(notfound){
				foreach(GMItem gmItem in gmGroup.GMItemList){
					if(cmdName.Equals(gmItem.name,StringComparison.OrdinalIgnoreCase))
					{
						tempId = gmItem.id;
						// A format with no space takes no parameters, so any trailing text is
						// ignored.
						if(gmItem.format.IndexOf(' ') == -1){
							res = true;
						}else{
							res = validateParams(cmdParam,gmItem,sep);
						}
						notfound = false;
						break;
					}
				}
			}else{
				break;
			}
		}
		return res;
	}
	
	//针对param校验
	private bool validateParams(string cmdParam,GMItem gmItem,char sep){
		//比如参数格式为:<string>
		if(cmdParam == null){
			Control.guiManager.OpenGUI(new ShowInfoGUI("命令提示：\n"+gmItem.format,null));
			return false;
		}
		bool res = true;
		string[] valuesParams = cmdParam.Split(sep);
		//获取字符串类型数组
		string str = gmItem.param;
		//将字符数组分开
		string[] sparams = str.Split(' ');
		if(valuesParams.Length != sparams.Length){
			res = false;
			Control.guiManager.OpenGUI(new ShowInfoGUI("命令提示：\n"+gmItem.format,null));
		}else{
			string intP = @"^([+-]?)\d+$";
			Regex regInt = new Regex(intP);

			// Accepts text with no double quotes, or a braced list of "key":value pairs such as
			// {"a":1,"b":2}.
			string strP = @"(^[^""]*$)|(^{("".+?"":.+?,)*("".+?"":.+?)}$)";
			Regex regStr = new Regex(strP);

			string floP = @"^([+-]?)[0-9]*(?:\.[0-9]*)?$";
			Regex regFlo = new Regex(floP);
			for(int i=0;i<sparams.Length;i++){
				// A non-numeric type code makes Int32.Parse throw; an unknown numeric code fails
				// validation.
				int valueType = Int32.Parse(sparams[i]);
				switch(valueType){
				//int
				case 0:
					if(!regInt.IsMatch(valuesParams[i]))
						res = false;
					break;
				//string
				case 1:
					if(!regStr.IsMatch(valuesParams[i]))
						res = false;
					break;
				//double
				case 2:
					if(!regFlo.IsMatch(valuesParams[i]))
						res = false;
					break;
				default:
					res = false;
					break;
				}
				// res is never set back to true, so after one failure it stays false for the rest
				// of the loop.
				if(!res){
					Control.guiManager.OpenGUI(new ShowInfoGUI("命令提示：\n"+gmItem.format,null));
				}
			}
		}
		return res;
	}
	
//	发送检验命令
	public void HandleGMExecMessage(bool isreq,Message msg){
		
		if(isreq){
			msg.Send();
		}else
		{
			short result = msg.GetShort();
			// Only a zero result shows the returned text; other results are ignored.
			if(result == 0){
				string str = msg.GetString();
				Control.guiManager.OpenGUI(new ShowInfoGUI("返回的json：\n"+str,null));
			}
		}
	}
	
	//发送获取GM的列表命令
	public void HandleGMListMessage(bool isreq,Message msg)
	{
		//请求
		if(isreq){
			Message reqMsg = new Message(4000);
			reqMsg.Send();
			reqMsg = null;
		}else{
			short result = msg.GetShort();
			switch(result){
				//正常情况下的result是0
				case 0:
					// A fresh GM replaces any earlier list, read in server order: group id and
					// name, then each item's id, name, description, format, function and parameter
					// codes.
					gm = new GM();
					for(short count1 = msg.GetShort(),i1 = 0;i1 < count1 ;i1 ++)
					{
						GMGroup gmGroup = new GMGroup();
						gmGroup.id = msg.GetInt();
						gmGroup.name = msg.GetString();
						for(short count2 = msg.GetShort(),i2 = 0;i2 < count2 ;i2 ++)
						{
							GMItem gmItem = new GMItem();
							gmItem.id = msg.GetInt();
							gmItem.name = msg.GetString();
							gmItem.name_desc = msg.GetString();
							gmItem.format = msg.GetString();
							gmItem.func = msg.GetString();
							gmItem.param = msg.GetString();
							gmGroup.GMItemList.Add(gmItem);
						}
						gm.GMGroupList.Add(gmGroup);
					}
					// With gm now set, IsGMInfo handles the held command and clears lastCommand.
					if(lastCommand != null){
						this.IsGMInfo(lastCommand,lastSep);
					}
					break;
				//result为-1时表示的是剩余的次数已经为0
				case -1:
					// Stays set until ClearGM resets it to 0.
					resultOfList = result;
					break;
			}
		}
	}

}
