/*
 * Runs web requests one after another. enq appends a url, optional form, callback, retry count and
 * timeout to a queue. A coroutine started on the CSolteZo instance takes the requests in order,
 * waits on each WWW, retries on timeout and reports the outcome through the callback. Resume
 * creates the queue and starts the coroutine, and Suspend clears the flag that keeps it looping. A
 * request that runs out of retries also clears that flag, so the loop ends once the queue has been
 * drained.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace SolteZo
{
	/// <summary>
	/// Serial request queue run by a single coroutine on CSolteZo, one request at a time.
	/// </summary>
	public class CWeb
	{
		public delegate void WebCallback(bool success, string text);

		private class WebElement
		{
			public string url;
			public WWWForm form;
			public WebCallback callback;
			public int retryCount;
			public int timeout;

			public WebElement(string url, WWWForm form, WebCallback callback, int retryCount = 2, int timeout = 10)
			{
				this.url = url;
				this.form = form;
				this.callback = callback;
				this.retryCount = retryCount;
				this.timeout = timeout;
			}
		}

		private bool threadWebRun;
		private Coroutine webCoroutine;
		/// <summary>
		/// Set when the last request ran out of retries; reset as each new request starts.
		/// </summary>
		public bool requestTimeOut;
		private Queue<SolteZo.CWeb.WebElement> queue;

		public CWeb()
		{
		}


		public void Resume()
		{
			if(threadWebRun == false)
			{
				threadWebRun = true;

                if (queue == null)
                {
                    queue = new Queue<WebElement>();
                }
                // A loop still running since the last Suspend() goes on, so one loop alone reads
                // the queue; only a finished one is started again.
                if(webCoroutine == null)
                {
                    webCoroutine = CSolteZo.Instance.StartCoroutine(WebThread());
                }
                CSolteZo.DebugLog("Resumed");
			}
		}

		public void Suspend()
		{
			if(threadWebRun)
			{
				threadWebRun = false;
				CSolteZo.DebugLog("Suspended");
			}
		}

		private IEnumerator WebThread()
		{
			CSolteZo.DebugLog("CWeb::WebThread() Started");
			// Set again here as well.
			threadWebRun = true;
			WebElement element = null;
			System.DateTime requestTime = System.DateTime.Now;
			requestTimeOut = false;
			WWW www = null;

			while (threadWebRun)
			{
				if(queue != null)
				{
					// The inner loop empties the whole queue before threadWebRun is checked again,
					// so Suspend or a timeout ends the coroutine only after the remaining requests
					// have run.
					while(queue.Count > 0)
					{
						element = queue.Dequeue();
						// A null entry ends this pass; the rest of the queue waits for the next
						// frame.
						if(element == null)
						{
							break;
						}

						requestTimeOut = false;
						requestTime = System.DateTime.Now;

						if(element.form != null)
						{
							www = new WWW(element.url, element.form);
						}
						else
						{
							www = new WWW(element.url);
						}

						while(www.isDone == false)
						{
							System.TimeSpan timespan = System.DateTime.Now - requestTime;
							// Elapsed time is cut to whole seconds. With the default timeout of
							// 10, an attempt gives up after 10 s, and with retryCount 2 a request
							// gets up to three attempts, about 30 s, before it fails.
							if((int)timespan.TotalSeconds >= element.timeout)
							{
								if(element.retryCount > 0)
								{
									www.Dispose();
									www = null;

									element.retryCount--;
									requestTime = System.DateTime.Now;

									if(element.form != null)
									{
										www = new WWW(element.url, element.form);
									}
									else
									{
										www = new WWW(element.url);
									}
								}
								else
								{
									CSolteZo.DebugLog("CWeb::WebThread (" + element.retryCount + ") timeout : " + element.url);
									requestTimeOut = true;
									break;
								}
							}

							// Yields once per frame while the request is in flight.
							yield return null;
						}

						if(element.callback != null)
						{
							if(requestTimeOut)
							{
								element.callback(false, "request time out : " + element.url);
							}
							else if(string.IsNullOrEmpty(www.error))
							{
								element.callback(true, www.text);
							}
							else
							{
								element.callback(false, www.error);
							}
						}
						else if(string.IsNullOrEmpty(www.text))
						{
							CSolteZo.DebugLog("CWeb::WebThread callback is null with error : " + element.url + " " + www.error);
						}
						else
						{
							CSolteZo.DebugLog("CWeb::WebThread callback is null with success : " + element.url + " " + www.text);
						}

						// The element's references are cleared once its callback has run.
						www.Dispose();
						www = null;
						element.url = null;
						element.form = null;
						element.callback = null;
						element = null;

						
						if(requestTimeOut)
						{
							CSolteZo.DebugLog("requestTimeOut");
							threadWebRun = false;
						}
					}
				}
				yield return null;
			}
			webCoroutine = null;
			CSolteZo.DebugLog("CWeb::WebThread() Finished");
		}


		/// <summary>
		/// Requests are dropped without notice until Resume has created the queue.
		/// </summary>
		public void enq(string url, WWWForm form, WebCallback callback, int retryCount = 2, int timeout = 10)
		{
			if(queue != null)
			{
				WebElement element = new WebElement(url, form, callback, retryCount, timeout);
				queue.Enqueue(element);
			}
		}

		/// <summary>
		/// Queued requests are removed without their callbacks being called.
		/// </summary>
		public void ClearQueue()
		{
			while(queue.Count > 0)
			{
				WebElement element = queue.Dequeue();
				element.url = null;
				element.form = null;
				element.callback = null;
				element = null;
			}
		}

	}
}
