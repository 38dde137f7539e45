using SimpleJSON;
using UnityEngine;

namespace SolteZo {
	public class CBaseSharedMemory {
		// 임시파일이름
		protected string temporaryFileName;

		// 데이터
		protected JSONNode m_data;

		public CBaseSharedMemory (string temporaryFileName) {
			if (string.IsNullOrEmpty (temporaryFileName)) {
				this.temporaryFileName = "upbsm";
			} else {
				this.temporaryFileName = temporaryFileName;
			}

			m_data = new JSONClass();
			m_data ["sharedMemoryInitalized"].AsBool = true;
		}

		/// <summary>
		/// 잠시 메모리 해제. 파일로 저장 후 CBaseSharedMemory의 데이터 해제
		/// </summary>
		public virtual void Suspend() {
			// Saved encrypted, so CAES256.Init must have run first.
			CFileManager.writeStringToFile (CAES256.enc (m_data.ToString()), temporaryFileName);
			m_data = null;
		}

		/// <summary>
		/// 메모리에 불러오기. 파일로 된 SM 정보를 불러와서 지금 다시 로딩까지
		/// </summary>
		public virtual void Resume() {
			// The constructor fills m_data, so Resume does nothing until Suspend runs.
			if (m_data != null) {
				return;
			}
			m_data = JSON.Parse (CAES256.dec (CFileManager.readStringFromFile (temporaryFileName)));
			CFileManager.removeFile (temporaryFileName);
		}
	}
}
