/*
 * Linear searches of an IList that return the first matching index, or the caller's fallback value
 * when no item matches.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls ; 
using System.Web.UI ; 

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for IListHelper.
	/// </summary>
	public class IListHelper
	{
		public IListHelper()
		{
		}
		/// <summary>
		/// Each item is evaluated with DataBinder.Eval and compared with Equals, so a boxed int 5
		/// does not match a long 5. Items whose evaluation throws are skipped, and a blank
		/// expression always gives the fallback.
		/// </summary>
		public static int FindIndex(IList sourceObject, string evalExpression,  object CompareValue,   int IndexValueIfNotFound){
			object val2 ; 
			for(int i=0;i < sourceObject.Count;i++){
				if(evalExpression.Trim() != ""){
					try{
					val2 = DataBinder.Eval(sourceObject[i], evalExpression); 
					if(val2 != null && val2.Equals(CompareValue) ){
						return i ; 
					}
				}catch(Exception)
					{
					}
				}

			}
			return IndexValueIfNotFound; 
		}
		/// <summary>
		/// Same search, but compares the evaluated value's text with CompareValue, both trimmed,
		/// ignoring case.
		/// </summary>
		public static int FindIndex(IList sourceObject, string evalExpression,  string CompareValue,   int IndexValueIfNotFound){
			object val2 ; 
			for(int i=0;i < sourceObject.Count;i++){
				if(evalExpression.Trim() != ""){
					try{
						val2 = DataBinder.Eval(sourceObject[i], evalExpression); 
					
						if(val2 != null && String.Compare((val2.ToString().Trim()), CompareValue.Trim(),true) == 0  ){
							return i ; 
						}
					}catch(Exception)
					{
					}
				
			}
			
			}
			return IndexValueIfNotFound; 
		}

		public static int FindIndex(IList sourceObject,  object CompareValue,   int IndexValueIfNotFound){
			for(int i=0;i < sourceObject.Count;i++){
				if(sourceObject[i].Equals(CompareValue) ){
					return i ; 
				}
			}
			return IndexValueIfNotFound; 
		}

		/// <summary>
		/// Compares each item's ToString, trimmed and ignoring case; a string argument selects this
		/// overload rather than the object one.
		/// </summary>
		public static int FindIndex(IList sourceObject,  string CompareValue,   int IndexValueIfNotFound){
			CompareValue=CompareValue.Trim(); 
			for(int i=0;i < sourceObject.Count;i++){
				if(String.Compare(sourceObject[i].ToString().Trim(), CompareValue,true) == 0  ){
					return i ; 
				}
			}
			return IndexValueIfNotFound; 
		}
	}
}
