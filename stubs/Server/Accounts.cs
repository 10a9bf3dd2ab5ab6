// Stand-in for the account server's account store: in-memory accounts, guest accounts per device, auth signatures.
using System;
using System.Collections.Generic;

namespace Server
{
    public sealed class Account
    {
        public int Id;
        public string Name;        // guest accounts start with '@'
        public string Password;
        public string DevId;       // device of a guest account
        public int Pf;
        public int LogonCount;
        public string Sign;        // handed out by auth_acct_pwd, checked by the game server
    }

    // Web error codes (the client shows language text 11590000 + err).
    public static class WebErr
    {
        public const int Success = 0;
        public const int NoAccount = 1;
        public const int WrongPassword = 2;
        public const int AccountExists = 3;
        public const int BadParameter = 4;
        public const int NotGuest = 5;
    }

    public sealed class Accounts
    {
        readonly object _lock = new object();
        readonly Dictionary<string, Account> _byName = new Dictionary<string, Account>();
        readonly Dictionary<string, Account> _guestByDevice = new Dictionary<string, Account>();
        readonly Random _random = new Random();
        int _nextId = 10001;

        // easy_acct: the device's guest account, made on its first call.
        public Account Guest(string devId, int pf)
        {
            lock (_lock)
            {
                devId = devId ?? string.Empty;
                Account account;
                if (_guestByDevice.TryGetValue(devId, out account))
                {
                    return account;
                }
                account = New("@" + _nextId, RandomText(8), pf);
                account.DevId = devId;
                _guestByDevice[devId] = account;
                return account;
            }
        }

        // reg_acct
        public int Register(string devId, int pf, string name, string password)
        {
            lock (_lock)
            {
                if (!ValidName(name) || string.IsNullOrEmpty(password))
                {
                    return WebErr.BadParameter;
                }
                if (_byName.ContainsKey(name))
                {
                    return WebErr.AccountExists;
                }
                New(name, password, pf);
                return WebErr.Success;
            }
        }

        // bind_acct: a guest account takes a real name and password and keeps its roles.
        public int Bind(string name, string password, string newName, string newPassword)
        {
            lock (_lock)
            {
                Account account;
                int err = Check(name, password, out account);
                if (err != WebErr.Success)
                {
                    return err;
                }
                if (!account.Name.StartsWith("@"))
                {
                    return WebErr.NotGuest;
                }
                if (!ValidName(newName) || string.IsNullOrEmpty(newPassword))
                {
                    return WebErr.BadParameter;
                }
                if (_byName.ContainsKey(newName))
                {
                    return WebErr.AccountExists;
                }
                _byName.Remove(account.Name);
                if (account.DevId != null)
                {
                    _guestByDevice.Remove(account.DevId);
                }
                account.Name = newName;
                account.Password = newPassword;
                account.DevId = null;
                _byName[newName] = account;
                return WebErr.Success;
            }
        }

        // auth_acct_pwd: a fresh signature per login.
        public int Auth(string name, string password, out Account account)
        {
            lock (_lock)
            {
                int err = Check(name, password, out account);
                if (err == WebErr.Success)
                {
                    account.LogonCount++;
                    account.Sign = RandomText(16);
                }
                return err;
            }
        }

        // The game server's check of the auth info the client forwards.
        public Account Verify(int id, string sign)
        {
            lock (_lock)
            {
                foreach (Account account in _byName.Values)
                {
                    if (account.Id == id && account.Sign != null && account.Sign == sign)
                    {
                        return account;
                    }
                }
                return null;
            }
        }

        int Check(string name, string password, out Account account)
        {
            if (string.IsNullOrEmpty(name) || !_byName.TryGetValue(name, out account))
            {
                account = null;
                return WebErr.NoAccount;
            }
            return account.Password == password ? WebErr.Success : WebErr.WrongPassword;
        }

        Account New(string name, string password, int pf)
        {
            Account account = new Account();
            account.Id = _nextId++;
            account.Name = name;
            account.Password = password;
            account.Pf = pf;
            _byName[name] = account;
            return account;
        }

        static bool ValidName(string name)
        {
            return !string.IsNullOrEmpty(name) && !name.StartsWith("@");
        }

        string RandomText(int length)
        {
            const string chars = "abcdefghijkmnpqrstuvwxyz23456789";
            char[] text = new char[length];
            for (int i = 0; i < length; i++)
            {
                text[i] = chars[_random.Next(chars.Length)];
            }
            return new string(text);
        }
    }
}
