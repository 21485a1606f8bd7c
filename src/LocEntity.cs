/*
 * Maintains LocEntity records through LocEntityDB. Insert and update run setData and validate,
 * which leave the dataset unchanged and always pass, and then post. Delete prepares rows of the
 * LocEntityM table keyed by LocEntityMID before a delete post. The remaining methods pass requests
 * to LocEntityDB, and isValidated keeps the outcome of the latest insert or update.
 */
using System.Data;
using Common;
using DataAccess;
using BusinessRules;
using SmUtils;
using Mid.DS;
using Mid.DAL;

namespace Mid
{
    /// LocEntity table maintenance

	public class LocEntity
	{
		/// Is it in validated status?
		private bool isValidated=false;

		#region Insert 

		/// Insert a record into LocEntity table
        public bool insert(LocEntityDS locEntityDS, ErrorData errorData)
		{
            setData(locEntityDS, EntryEnum.InsertAsNew);
			
            //Validate this record
		    isValidated =validate(locEntityDS, errorData,EntryEnum.InsertAsNew);

            if (isValidated)
            {
                LocEntityDB locEntityDB = new LocEntityDB();
                isValidated = locEntityDB.post(locEntityDS, EntryEnum.InsertAsNew);
            }
            return isValidated;
		}

		#endregion

		#region Update 

		/// Update a record in LocEntity table
        public bool update(LocEntityDS locEntityDS, ErrorData errorData)
		{
            // The entry value passed to setData has no effect because its body is empty;
            // validation and the post use EntryEnum.Update.
            setData(locEntityDS, EntryEnum.InsertAsNew);

            //Validate this record
            isValidated = validate(locEntityDS, errorData, EntryEnum.Update);

            if (isValidated)
            {
                LocEntityDB locEntityDB = new LocEntityDB();
                isValidated = locEntityDB.post(locEntityDS, EntryEnum.Update);
            }
			return isValidated;
		}
		#endregion

		#region Delete 

		/// Delete a record from LocEntity table
        public bool delete(LocEntityDS locEntityDS, ErrorData errorData)
		{
			try
			{
                // Rows are flagged through the LocEntityM table and its LocEntityMID key, the same
                // key fillByID loads by. Any exception during flagging or posting is returned as
                // false, and errorData is left untouched.
                BusinessHelper.FillDeleteFlag(locEntityDS, "LocEntityM", "LocEntityMID");
                LocEntityDB locEntityDB = new LocEntityDB();

                return locEntityDB.post(locEntityDS, EntryEnum.Delete);
			}
			catch
			{
				return false;
			}
		}

		#endregion
        /// <summary>
        /// Posts through the generic DataBase.postanyway without setData or validate. True only
        /// means no exception was thrown.
        /// </summary>
        public bool postAnyWay(LocEntityDS locEntityDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(locEntityDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }
		
        private void setData(LocEntityDS locEntityDS, EntryEnum entry)
		{  
		}
		
		/// Validate the record based on user entry
        private bool validate(LocEntityDS locEntityDS, ErrorData errorData, EntryEnum entry)
		{
			// No checks are made, so errorData is never filled and every insert or update goes on
			// to the post.
			bool isValidated=true;

            return isValidated;
		}
 
		#region Fill ByID 

		/// Fill the LocEntity Dataset based on LocEntityMID
        public void fillByID(LocEntityDS locEntityDS, string LocEntityMID)
		{
            LocEntityDB locEntityDB = new LocEntityDB();
            locEntityDB.fillByID(locEntityDS, LocEntityMID);
		}
        #endregion 
        public DataSet getentityproperty(string locEntityMID)
        {
            LocEntityDB locEntityDB = new LocEntityDB();
            return locEntityDB.getentityproperty(locEntityMID);
        }
        /// getDepositSlabLocEntityList
        public DataSet getDepositSlabLocEntityList(string filterstring)
        {
            //Get the LocEntityList from the database
            LocEntityDB locEntityDB = new LocEntityDB();
            // The caller's filter is passed unchanged, and rows are ordered by LocEntityM.DT
            // descending, newest first.
            return locEntityDB.getLocEntityList(filterstring, "LocEntityM.DT DESC");
        }
	}
}
