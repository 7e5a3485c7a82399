/*
 * Sends an array of mails over a fixed number of foreground threads. Each thread takes the next
 * unsent mail index from a counter shared under a Monitor lock. Mail i goes to server i, or to the
 * last server when there are fewer servers than mails, each time through a new SmtpClient. After
 * every attempt, whether it succeeded or failed, OnBatchSendMail is raised with the exception or
 * null and can set cancel so every thread stops before taking its next mail. Send returns right
 * after starting the threads, without waiting for them.
 */
using System;
using System.Threading;
namespace EASendMail
{
    sealed class BatchSender
    {
        /// <summary>
        /// cancel is passed by reference; a handler that sets it to true ends the batch.
        /// </summary>
        public delegate void OnBatchSendMailEventHandler(object sender, SmtpServer server, SmtpMail mail, Exception ep, ref bool cancel);

        public event OnBatchSendMailEventHandler OnBatchSendMail;
        /// <summary>
        /// When set, each SmtpClient binds to this local endpoint before sending.
        /// </summary>
        public System.Net.EndPoint LocalEndPoint = null;
        private SmtpServer[] _servers;
        private SmtpMail[] _mails;
        /// <summary>
        /// Next mail to hand out; read and advanced only inside the Monitor lock on this instance.
        /// </summary>
        private int _mailIndex;
        /// <summary>
        /// Set to true when a handler cancels; each thread checks it, outside the lock, before
        /// claiming another mail.
        /// </summary>
        private bool _isWorking = false;
        /// <summary>
        /// Number of threads Send starts; zero starts none.
        /// </summary>
        private int _maxthreads = 1;

        public BatchSender(int maxThreads, SmtpServer[] servers, SmtpMail[] mails)
        {
            _maxthreads = maxThreads;
            _servers = servers;
            _mails = mails;
        }

        public void Send()
        {
            // Resets the cancel flag but not _mailIndex, so a second Send continues after the
            // mails already handed out.
            _isWorking = false;
            for (int i = 0; i < _maxthreads; i++)
            {
                // Construct object to contain thread data
                ThreadStart task = new ThreadStart(delegate()
                {
                    SmtpMail mail = null;
                    SmtpServer server = null;
                    int currentServerIndex = 0;

                    while (true)
                    {
                        if (_isWorking) break; // If some threads cancel the task, all threads will exit.
                        // Claiming an index under the lock means no two threads get the same mail.
                        // The lock is released before sending, so sends run in parallel.
                        Monitor.Enter(this);

                        if (_mailIndex >= _mails.Length)
                        {
                            Monitor.Exit(this);
                            break;
                        }

                        // The claimed mail index is reused to choose the server.
                        currentServerIndex = _mailIndex;
                        ++_mailIndex;
                        Monitor.Exit(this);

                        mail = _mails[currentServerIndex];

                        // Null entries are skipped without raising the event.
                        if (mail == null)
                        {
                            continue;
                        }

                        //get server
                        if (_servers != null)
                        {

                            // Example: with 3 servers and 5 mails, mails 3 and 4 both use server
                            // 2. When _servers is null, server is passed as null.
                            if (currentServerIndex < _servers.Length)
                            {
                                server = _servers[currentServerIndex];
                            }
                            else if (_servers.Length > 0)
                            {
                                server = _servers[_servers.Length - 1];
                            }
                        }

                        // A new client for each mail, so threads share no SMTP session.
                        SmtpClient smail = new SmtpClient();

                        if (LocalEndPoint != null)
                        {
                            smail.BindEndPoint = LocalEndPoint;
                        }

                        try
                        {
                            smail.SendMail(server, mail);
                            if (OnBatchSendMail != null)
                            {
                                bool cancel = false;
                                OnBatchSendMail(smail, server, mail, null, ref cancel);
                                if (cancel)
                                {
                                    _isWorking = cancel;
                                    break;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            if (OnBatchSendMail != null)
                            {
                                bool cancel = false;
                                OnBatchSendMail(smail, server, mail, e, ref cancel);

                                if (cancel)
                                {
                                    _isWorking = cancel;
                                    break;
                                }
                            }


                        }
                    }
                });
                // Create thread to execute task
                Thread t = new Thread(task);
                // Foreground threads keep the process alive until each one has finished its loop.
                t.IsBackground = false;
                // Start thread on object data
                t.Start();
            }

        }

    }
}
