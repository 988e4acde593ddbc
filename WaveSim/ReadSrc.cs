/*
 * Parses SubRip-style subtitle text into time ranges paired with their text, then looks up the
 * text shown at a given moment. Either the path constructor or setFilePath reads the whole file
 * and runs one regex over it to fill a dictionary of ranges to text. GetSubTitle then scans that
 * dictionary. The dictionary is static, so every instance shares it, and loading a file through
 * any instance replaces what all instances see.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using System.Globalization;

namespace WaveSim
{
	class ReadSrc
	{
		private string _filePath = "";
		

		/// <summary>
		/// Holds one cue's start and end as DateTime values, and only their time-of-day part is
		/// compared. The class has no equality override, so each instance is its own dictionary key
		/// and two cues with identical times are both kept.
		/// </summary>
		private class TimeSpanGap
		{
			private DateTime _startTime;
			private DateTime _endTime;

			//时间转换
			public TimeSpanGap(string startTime, string endTime)
			{
				this._startTime = DateTime.ParseExact(startTime, "hh:mm:ss,fff", CultureInfo.InvariantCulture);
				this._endTime = DateTime.ParseExact(endTime, "hh:mm:ss,fff", CultureInfo.InvariantCulture);
			}
			//检查还是否符合
			public bool Between(TimeSpan wantCheck)
			{
				int startCompare = TimeSpan.Compare(this._startTime.TimeOfDay, wantCheck);
				int endCompare = TimeSpan.Compare(this._endTime.TimeOfDay, wantCheck);
				// The range is half-open: start <= time < end. For a cue 00:00:01,000 -->
				// 00:00:04,000, a time of 4 seconds gives endCompare 0 and returns false, so
				// back-to-back cues never both match.
				return (startCompare == -1 || startCompare == 0) && endCompare == 1;
			}

		}
		//储存时间与字幕的Dictionary
		private static Dictionary<TimeSpanGap, string> _list = new Dictionary<TimeSpanGap, string>();
		//规则，不准百分百確定
		private Regex unit = new Regex(@"(?<sequence>\d+)\r?\n(?<start>\d{2}\:\d{2}\:\d{2},\d{3}) --\> (?<end>\d{2}\:\d{2}\:\d{2},\d{3})\r?\n(?<text>[\s\S]*?(\r?\n\r?\n|\r?\n?\z))",
		   RegexOptions.Compiled | RegexOptions.ECMAScript);

		/// <summary>
		/// Leaves the path empty and the shared dictionary untouched.
		/// </summary>
		public ReadSrc()
		{

		}
		//初始这个方法
		public ReadSrc(string filePath)
		{
			_list.Clear();
			this._filePath = filePath;
			Encoding srcEncoding = GetFileEncoding(filePath);
			StreamReader file = new StreamReader(this._filePath, srcEncoding);
			string allString = file.ReadToEnd(); //讀檔
			file.Close();

			// A block ends at a blank line or at the end of the file, with CRLF or LF line ends.
			MatchCollection mc = unit.Matches(allString);
			foreach (Match match in mc)
			{
				TimeSpanGap timeSpan = null;
				String text = null;
				try
				{
					String startTime = match.Groups["start"].Value;
					String endTime = match.Groups["end"].Value;
					// CRLF becomes LF so the stored text has one line-end form; the trailing break
					// that ends the block stays part of the text.
					text = match.Groups["text"].Value.Replace("\r\n", "\n");
					if (!string.IsNullOrEmpty(startTime) &&
						!string.IsNullOrEmpty(endTime))
					{
						timeSpan = new TimeSpanGap(startTime, endTime);
					}
				}
				catch
				{
					// A time that ParseExact rejects throws here, and only that block is dropped;
					// the load carries on.
					timeSpan = null;
				}
				// Blocks with empty text are skipped.
				if (timeSpan != null && !string.IsNullOrEmpty(text))
				{
					_list.Add(timeSpan, text);
				}
			}

			TimeSpan checkTime = new TimeSpan(0, 3, 3);
			GetSubTitle(checkTime);

		}
		//取得檔案路徑
		public string getFilePath()
		{
			return this._filePath;
		}
		//設定subtitle的reader
		public void setFilePath(string filePath)
		{
			// Cleared first because the dictionary is static, as the constructor does.
			_list.Clear();
			this._filePath = filePath;
			Encoding srcEncoding = GetFileEncoding(filePath);
			StreamReader file = new StreamReader(this._filePath, srcEncoding);
			string allString = file.ReadToEnd(); //讀檔
			file.Close();

			// Same block parsing as the constructor; a change to one needs the same change in the
			// other.
			MatchCollection mc = unit.Matches(allString);
			foreach (Match match in mc)
			{
				TimeSpanGap timeSpan = null;
				String text = null;
				try
				{
					String startTime = match.Groups["start"].Value;
					String endTime = match.Groups["end"].Value;
					text = match.Groups["text"].Value.Replace("\r\n", "\n");
					if (!string.IsNullOrEmpty(startTime) &&
						!string.IsNullOrEmpty(endTime))
					{
						timeSpan = new TimeSpanGap(startTime, endTime);
					}
				}
				catch
				{
					timeSpan = null;
				}
				if (timeSpan != null && !string.IsNullOrEmpty(text))
				{
					_list.Add(timeSpan, text);
				}
			}

			TimeSpan checkTime = new TimeSpan(0, 3, 3);
			GetSubTitle(checkTime);
		}

		/**
		 *取件檔案的編碼（要正過來讀取檔案）
		 */
		public Encoding GetFileEncoding(String srcFile)
		{
			// Returns Encoding.Default whatever the file's bytes are.
			return Encoding.Default;
		}



		/**
		 *取得字幕
		 */
		public string GetSubTitle(TimeSpan checkTime)
		{
			//设置输出字符串为空
			string SubTitle = null;
			// Returns the first entry, in dictionary enumeration order, whose range contains
			// checkTime. Returns null when none does or nothing is loaded.
			foreach (KeyValuePair<TimeSpanGap, string> pair in _list)
			{
				if (pair.Key.Between(checkTime))
				{
					SubTitle = pair.Value;
					break;
				}
			}

			return SubTitle;
		}
	}
}
