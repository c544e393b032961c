/*
 * Converts objects to and from DataContractSerializer XML strings, and int lists to and from
 * pipe-terminated text.
 */
namespace Zalmera
{
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization;
	using System;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Collections.Generic;

	
	public class Utils
	{
		public static string Serialize(object obj) {
			 using (MemoryStream memoryStream = new MemoryStream())
			 using (StreamReader reader = new StreamReader(memoryStream))
			 {
				 DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
				 serializer.WriteObject(memoryStream, obj);
				 memoryStream.Position = 0;
				 // Rewinds the stream so the reader returns the whole XML document.
				 return reader.ReadToEnd();
			 }
		}

		public static T Deserialize<T>(string xmlString){
			// Blank or whitespace-only text yields default(T) without parsing.
			if(xmlString.Trim().Length == 0)
				return default(T);
			Stream objStream = new MemoryStream();
			try {
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xmlString);
				objStream.Write(bytes, 0, bytes.Length);
				objStream.Position = 0;
				DataContractSerializer serializer = new DataContractSerializer(typeof(T));
				return (T)serializer.ReadObject(objStream);
			}
			finally {
				if (objStream != null) objStream.Dispose();
			}
		}
		
		public static string ConvertIntListToString(List<int> list){
			string str = string.Empty;
			
			for(int i = 0; i < list.Count; i++){
				// Every value is followed by a pipe, so 1 and 2 give "1|2|", and an empty list
				// gives "".
				str += list[i] + "|";
			}
			
			return str;
		}
		
		public static List<int> ConvertStringToIntList(string str){
			List<int> list = new List<int>();
			
			string[] s_list = str.Split('|');
			// Skips the last split piece, which the trailing pipe leaves empty. For example,
			// "1|2|" splits into "1", "2", "" and yields 1 and 2, and an empty string yields an
			// empty list.
			for(int i = 0; i < s_list.Length-1; i++){
				list.Add(int.Parse(s_list[i]));
			}
			
			return list;
		}
		
		
    }
}
