-- Schema of the t_* tables that the server reads and writes (MariaDB).
-- Columns come from the server's SQL and from the row classes its queries fill. The tables
-- t_operation_log_yyyyMM and t_restoreBack_* are created by the server itself.

-- Players (data storage): t_player holds Backend.PlayerInfoData, t_player_storage one column
-- per PlayerData.extra key (JSON or plain text).
CREATE TABLE IF NOT EXISTS `t_player` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `name` varchar(64) DEFAULT NULL,
  `icon` varchar(64) DEFAULT NULL,
  `gender` int NOT NULL DEFAULT 0,
  `level` int NOT NULL DEFAULT 0,
  `exp` int NOT NULL DEFAULT 0,
  `gem` int NOT NULL DEFAULT 0,
  `money` int NOT NULL DEFAULT 0,
  `recharge` int NOT NULL DEFAULT 0,
  `fight` int NOT NULL DEFAULT 0,
  `vipExp` int NOT NULL DEFAULT 0,
  `energy` bigint NOT NULL DEFAULT 0,
  `lastActive` datetime DEFAULT NULL,
  `vipExpired` datetime DEFAULT NULL,
  `lastResetTime` datetime DEFAULT NULL,
  `n0` int NOT NULL DEFAULT 0,
  `n1` int NOT NULL DEFAULT 0,
  `n2` int NOT NULL DEFAULT 0,
  `n3` int NOT NULL DEFAULT 0,
  `n4` int NOT NULL DEFAULT 0,
  `fcount` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`sid`,`pid`),
  KEY `name` (`name`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_player_storage` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `ext` mediumtext, `items` mediumtext, `units` mediumtext, `team` mediumtext,
  `equips` mediumtext, `newEquips` mediumtext, `dailyQuests` mediumtext,
  `wizardQuests` mediumtext, `achieveQuests` mediumtext, `missionQuest` mediumtext,
  `questProgress` mediumtext, `vipitems` mediumtext, `dailyRecharge` mediumtext,
  `collections` mediumtext, `shops` mediumtext, `assists` mediumtext, `friendPoint` mediumtext,
  `assisted` mediumtext, `recharged` mediumtext, `oneYuanRecharge` mediumtext,
  `recharges` mediumtext, `monthEnd` mediumtext, `superCard` mediumtext,
  `monthCardCount` mediumtext, `dailyActive` mediumtext, `guildBossBuyCount` mediumtext,
  `focus` mediumtext, `dShare` mediumtext, `share` mediumtext, `shares` mediumtext,
  `cdKeyGift` mediumtext, `OneYuanDimaond` mediumtext, `famInfo` mediumtext,
  `plunder` mediumtext, `miningdata` mediumtext, `mysteryShop` mediumtext, `home` mediumtext,
  `battleProgress` mediumtext, `eventInfo` mediumtext, `treasure` mediumtext,
  `throne` mediumtext, `elfCenter` mediumtext, `bestlevel` mediumtext, `fragshop` mediumtext,
  `beastQuestProgress` mediumtext, `beastQuest` mediumtext,
  PRIMARY KEY (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

-- One row a player: the shown info (copied from t_player) and rank values v1..v16.
CREATE TABLE IF NOT EXISTS `t_player_rank` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `playerkey` bigint NOT NULL DEFAULT 0,
  `type` int NOT NULL DEFAULT 0,
  `name` varchar(64) DEFAULT NULL,
  `icon` varchar(64) DEFAULT NULL,
  `gender` int NOT NULL DEFAULT 0,
  `level` int NOT NULL DEFAULT 0,
  `exp` int NOT NULL DEFAULT 0,
  `gem` int NOT NULL DEFAULT 0,
  `money` int NOT NULL DEFAULT 0,
  `recharge` int NOT NULL DEFAULT 0,
  `fight` int NOT NULL DEFAULT 0,
  `n0` int NOT NULL DEFAULT 0,
  `n1` int NOT NULL DEFAULT 0,
  `n2` int NOT NULL DEFAULT 0,
  `v1` int NOT NULL DEFAULT 0, `v2` int NOT NULL DEFAULT 0, `v3` int NOT NULL DEFAULT 0,
  `v4` int NOT NULL DEFAULT 0, `v5` int NOT NULL DEFAULT 0, `v6` int NOT NULL DEFAULT 0,
  `v7` int NOT NULL DEFAULT 0, `v8` int NOT NULL DEFAULT 0, `v9` int NOT NULL DEFAULT 0,
  `v10` int NOT NULL DEFAULT 0, `v11` int NOT NULL DEFAULT 0, `v12` int NOT NULL DEFAULT 0,
  `v13` int NOT NULL DEFAULT 0, `v14` int NOT NULL DEFAULT 0, `v15` int NOT NULL DEFAULT 0,
  `v16` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_player_pvp` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `rank` int NOT NULL DEFAULT 0,
  `score` int NOT NULL DEFAULT 0,
  `win` int NOT NULL DEFAULT 0,
  `consecutiveWin` int NOT NULL DEFAULT 0,
  `remainCount` int NOT NULL DEFAULT 0,
  `dailyBuyCount` int NOT NULL DEFAULT 0,
  `lastChangeTime` datetime DEFAULT NULL,
  PRIMARY KEY (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_player_petpvp` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `rank` int NOT NULL DEFAULT 0,
  `score` int NOT NULL DEFAULT 0,
  `win` int NOT NULL DEFAULT 0,
  `consecutiveWin` int NOT NULL DEFAULT 0,
  `remainCount` int NOT NULL DEFAULT 0,
  `dailyBuyCount` int NOT NULL DEFAULT 0,
  `lastChangeTime` datetime DEFAULT NULL,
  `petId` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_player_rankpvp` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `area` int NOT NULL DEFAULT 0,
  `dan` int NOT NULL DEFAULT 0,
  `victory` int NOT NULL DEFAULT 0,
  `victoryCount` int NOT NULL DEFAULT 0,
  `battle` int NOT NULL DEFAULT 0,
  `honor` int NOT NULL DEFAULT 0,
  `battles` mediumtext,
  `time` datetime DEFAULT NULL,
  PRIMARY KEY (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

-- Guilds (data storage); the lists are JSON. guildId 0 = a member of no guild.
CREATE TABLE IF NOT EXISTS `t_guild` (
  `id` int NOT NULL,
  `sid` int NOT NULL,
  `name` varchar(64) DEFAULT NULL,
  `icon` int NOT NULL DEFAULT 0,
  `notice` text,
  `declaration` text,
  `ownItemCount` int NOT NULL DEFAULT 0,
  `applicationList` mediumtext,
  `boss` mediumtext,
  `buildingList` mediumtext,
  `journalList` mediumtext,
  `messageList` mediumtext,
  `gScience` mediumtext,
  `donate` mediumtext,
  PRIMARY KEY (`id`),
  KEY `sid` (`sid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_guild_member` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `guildId` int NOT NULL DEFAULT 0,
  `position` int NOT NULL DEFAULT 0,
  `contributionValue` int NOT NULL DEFAULT 0,
  `maxContributionValue` int NOT NULL DEFAULT 0,
  `dailyContributionValue` int NOT NULL DEFAULT 0,
  `shopBuyCount` int NOT NULL DEFAULT 0,
  `bossCount` int NOT NULL DEFAULT 0,
  `bootyBuilding` text,
  `goldBuilding` text,
  `gemBuilding` text,
  `leavePokemon` mediumtext,
  `mScience` mediumtext,
  `time` datetime DEFAULT NULL,
  `isRefreshDonate` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`sid`,`pid`),
  KEY `guildId` (`guildId`)
) DEFAULT CHARSET=utf8mb4;

-- Friends (data storage): (fsid, fpid) is a friend of (sid, pid); a notice is a request to
-- (sid, pid) from (fsid, fpid).
CREATE TABLE IF NOT EXISTS `t_friend_relations` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `fsid` int NOT NULL,
  `fpid` int NOT NULL,
  PRIMARY KEY (`sid`,`pid`,`fsid`,`fpid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_friend_notices` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `fsid` int NOT NULL,
  `fpid` int NOT NULL,
  `time` datetime DEFAULT NULL,
  PRIMARY KEY (`sid`,`pid`,`fsid`,`fpid`)
) DEFAULT CHARSET=utf8mb4;

-- Mails, records and system notices of the data storage stand-in. A mail holds either
-- sender/title/detail/items or the whole mail as JSON (content).
CREATE TABLE IF NOT EXISTS `t_mail` (
  `id` int NOT NULL AUTO_INCREMENT,
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `sender` varchar(64) DEFAULT NULL,
  `title` varchar(255) DEFAULT NULL,
  `detail` text,
  `items` text,
  `content` mediumtext,
  `time` datetime DEFAULT NULL,
  PRIMARY KEY (`id`),
  KEY `player` (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

-- Cross-server mails: to player (sid, pid), or with pid 0 to every player of group cid.
CREATE TABLE IF NOT EXISTS `t_cross_mail` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `cid` int NOT NULL DEFAULT 0,
  `sid` int NOT NULL DEFAULT 0,
  `pid` int NOT NULL DEFAULT 0,
  `title` varchar(255) DEFAULT NULL,
  `detail` text,
  `items` text,
  `minLevel` int NOT NULL DEFAULT 0,
  `time` datetime DEFAULT NULL,
  PRIMARY KEY (`ID`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_record` (
  `id` int NOT NULL AUTO_INCREMENT,
  `type` int NOT NULL DEFAULT 0,
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `tsid` int NOT NULL,
  `tpid` int NOT NULL,
  `time` datetime DEFAULT NULL,
  `content` text,
  PRIMARY KEY (`id`),
  KEY `player` (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_system_notice` (
  `id` int NOT NULL AUTO_INCREMENT,
  `sid` int NOT NULL,
  `type` int NOT NULL DEFAULT 0,
  `content` text,
  `beginTime` datetime DEFAULT NULL,
  `endTime` datetime DEFAULT NULL,
  `duration` int NOT NULL DEFAULT 0,
  `loop` int NOT NULL DEFAULT 0,
  `state` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) DEFAULT CHARSET=utf8mb4;

-- Server-wide data: one row a server (or per server and id).
CREATE TABLE IF NOT EXISTS `t_elf_task` (
  `sid` int NOT NULL,
  `taskID` int NOT NULL,
  `pmids` text,
  `lastTime` datetime DEFAULT NULL,
  PRIMARY KEY (`sid`,`taskID`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_beast_task` (
  `sid` int NOT NULL,
  `week` int NOT NULL DEFAULT 0,
  `item` text,
  `lastTime` datetime DEFAULT NULL,
  `taskWeek` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`sid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_bestlevel` (
  `sid` int NOT NULL,
  `pid` int NOT NULL DEFAULT 0,
  `level` int NOT NULL DEFAULT 0,
  `fightValue` int NOT NULL DEFAULT 0,
  `pmids` mediumtext,
  PRIMARY KEY (`sid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_treasure` (
  `sid` int NOT NULL,
  `id` int NOT NULL,
  `tid` int NOT NULL DEFAULT 0,
  `treasureitems` mediumtext,
  PRIMARY KEY (`sid`,`id`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_throne` (
  `sid` int NOT NULL,
  `tid` int NOT NULL,
  `rank` int NOT NULL,
  `data` mediumtext,
  PRIMARY KEY (`sid`,`tid`,`rank`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_gym_ranks` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `v1` int NOT NULL DEFAULT 0, `v2` int NOT NULL DEFAULT 0, `v3` int NOT NULL DEFAULT 0,
  `v4` int NOT NULL DEFAULT 0, `v5` int NOT NULL DEFAULT 0, `v6` int NOT NULL DEFAULT 0,
  `v7` int NOT NULL DEFAULT 0, `v8` int NOT NULL DEFAULT 0, `v9` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_gym_room` (
  `sid` int NOT NULL,
  `id` int NOT NULL,
  `psid` int NOT NULL DEFAULT 0,
  `ppid` int NOT NULL DEFAULT 0,
  `rank` int NOT NULL DEFAULT 0,
  `level` int NOT NULL DEFAULT 0,
  `levels` text,
  PRIMARY KEY (`sid`,`id`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_activities` (
  `id` int NOT NULL AUTO_INCREMENT,
  `sid` int NOT NULL,
  `type` int NOT NULL DEFAULT 0,
  `name` varchar(255) DEFAULT NULL,
  `content` mediumtext,
  `start` datetime DEFAULT NULL,
  `end` datetime DEFAULT NULL,
  `sort` int NOT NULL DEFAULT 0,
  `p0` int NOT NULL DEFAULT 0,
  `state` int NOT NULL DEFAULT 0,
  `modify` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`),
  KEY `sid` (`sid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_system_activity` (
  `sid` int NOT NULL,
  `key` varchar(64) NOT NULL,
  `value` mediumtext,
  PRIMARY KEY (`sid`,`key`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_huo_qinqin_join` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `time` datetime DEFAULT NULL,
  PRIMARY KEY (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

-- Recharge, bans, words, backups and logs.
CREATE TABLE IF NOT EXISTS `t_player_recharge` (
  `id` int NOT NULL AUTO_INCREMENT,
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `platform` int NOT NULL DEFAULT 0,
  `paysdk` varchar(64) DEFAULT NULL,
  `orderid` varchar(128) DEFAULT NULL,
  `customorder` varchar(128) DEFAULT NULL,
  `goodsid` int NOT NULL DEFAULT 0,
  `money` int NOT NULL DEFAULT 0,
  `adddiamond` int NOT NULL DEFAULT 0,
  `state` int NOT NULL DEFAULT 0,
  `phoneType` int NOT NULL DEFAULT 0,
  `time` datetime DEFAULT NULL,
  PRIMARY KEY (`id`),
  KEY `player` (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_player_ban` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `banType` int NOT NULL,
  `banReason` varchar(255) DEFAULT NULL,
  `releaseTime` datetime DEFAULT NULL,
  `time` datetime DEFAULT NULL,
  PRIMARY KEY (`sid`,`pid`,`banType`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_mute_words` (
  `id` int NOT NULL AUTO_INCREMENT,
  `keyword` varchar(255) NOT NULL,
  `time` int NOT NULL DEFAULT 0,
  `state` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_restore_storage` (
  `id` int NOT NULL,
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `info` mediumtext,
  `extra` longtext,
  `point` datetime DEFAULT NULL,
  PRIMARY KEY (`sid`,`pid`,`id`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_online` (
  `time` date NOT NULL,
  `sid` int NOT NULL,
  `quarter0` int NOT NULL DEFAULT 0, `quarter1` int NOT NULL DEFAULT 0, `quarter2` int NOT NULL DEFAULT 0, `quarter3` int NOT NULL DEFAULT 0,
  `quarter4` int NOT NULL DEFAULT 0, `quarter5` int NOT NULL DEFAULT 0, `quarter6` int NOT NULL DEFAULT 0, `quarter7` int NOT NULL DEFAULT 0,
  `quarter8` int NOT NULL DEFAULT 0, `quarter9` int NOT NULL DEFAULT 0, `quarter10` int NOT NULL DEFAULT 0, `quarter11` int NOT NULL DEFAULT 0,
  `quarter12` int NOT NULL DEFAULT 0, `quarter13` int NOT NULL DEFAULT 0, `quarter14` int NOT NULL DEFAULT 0, `quarter15` int NOT NULL DEFAULT 0,
  `quarter16` int NOT NULL DEFAULT 0, `quarter17` int NOT NULL DEFAULT 0, `quarter18` int NOT NULL DEFAULT 0, `quarter19` int NOT NULL DEFAULT 0,
  `quarter20` int NOT NULL DEFAULT 0, `quarter21` int NOT NULL DEFAULT 0, `quarter22` int NOT NULL DEFAULT 0, `quarter23` int NOT NULL DEFAULT 0,
  `quarter24` int NOT NULL DEFAULT 0, `quarter25` int NOT NULL DEFAULT 0, `quarter26` int NOT NULL DEFAULT 0, `quarter27` int NOT NULL DEFAULT 0,
  `quarter28` int NOT NULL DEFAULT 0, `quarter29` int NOT NULL DEFAULT 0, `quarter30` int NOT NULL DEFAULT 0, `quarter31` int NOT NULL DEFAULT 0,
  `quarter32` int NOT NULL DEFAULT 0, `quarter33` int NOT NULL DEFAULT 0, `quarter34` int NOT NULL DEFAULT 0, `quarter35` int NOT NULL DEFAULT 0,
  `quarter36` int NOT NULL DEFAULT 0, `quarter37` int NOT NULL DEFAULT 0, `quarter38` int NOT NULL DEFAULT 0, `quarter39` int NOT NULL DEFAULT 0,
  `quarter40` int NOT NULL DEFAULT 0, `quarter41` int NOT NULL DEFAULT 0, `quarter42` int NOT NULL DEFAULT 0, `quarter43` int NOT NULL DEFAULT 0,
  `quarter44` int NOT NULL DEFAULT 0, `quarter45` int NOT NULL DEFAULT 0, `quarter46` int NOT NULL DEFAULT 0, `quarter47` int NOT NULL DEFAULT 0,
  `quarter48` int NOT NULL DEFAULT 0, `quarter49` int NOT NULL DEFAULT 0, `quarter50` int NOT NULL DEFAULT 0, `quarter51` int NOT NULL DEFAULT 0,
  `quarter52` int NOT NULL DEFAULT 0, `quarter53` int NOT NULL DEFAULT 0, `quarter54` int NOT NULL DEFAULT 0, `quarter55` int NOT NULL DEFAULT 0,
  `quarter56` int NOT NULL DEFAULT 0, `quarter57` int NOT NULL DEFAULT 0, `quarter58` int NOT NULL DEFAULT 0, `quarter59` int NOT NULL DEFAULT 0,
  `quarter60` int NOT NULL DEFAULT 0, `quarter61` int NOT NULL DEFAULT 0, `quarter62` int NOT NULL DEFAULT 0, `quarter63` int NOT NULL DEFAULT 0,
  `quarter64` int NOT NULL DEFAULT 0, `quarter65` int NOT NULL DEFAULT 0, `quarter66` int NOT NULL DEFAULT 0, `quarter67` int NOT NULL DEFAULT 0,
  `quarter68` int NOT NULL DEFAULT 0, `quarter69` int NOT NULL DEFAULT 0, `quarter70` int NOT NULL DEFAULT 0, `quarter71` int NOT NULL DEFAULT 0,
  `quarter72` int NOT NULL DEFAULT 0, `quarter73` int NOT NULL DEFAULT 0, `quarter74` int NOT NULL DEFAULT 0, `quarter75` int NOT NULL DEFAULT 0,
  `quarter76` int NOT NULL DEFAULT 0, `quarter77` int NOT NULL DEFAULT 0, `quarter78` int NOT NULL DEFAULT 0, `quarter79` int NOT NULL DEFAULT 0,
  `quarter80` int NOT NULL DEFAULT 0, `quarter81` int NOT NULL DEFAULT 0, `quarter82` int NOT NULL DEFAULT 0, `quarter83` int NOT NULL DEFAULT 0,
  `quarter84` int NOT NULL DEFAULT 0, `quarter85` int NOT NULL DEFAULT 0, `quarter86` int NOT NULL DEFAULT 0, `quarter87` int NOT NULL DEFAULT 0,
  `quarter88` int NOT NULL DEFAULT 0, `quarter89` int NOT NULL DEFAULT 0, `quarter90` int NOT NULL DEFAULT 0, `quarter91` int NOT NULL DEFAULT 0,
  `quarter92` int NOT NULL DEFAULT 0, `quarter93` int NOT NULL DEFAULT 0, `quarter94` int NOT NULL DEFAULT 0, `quarter95` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`time`,`sid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_remain` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `time` datetime DEFAULT NULL,
  KEY `player` (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_consume_log` (
  `id` int NOT NULL AUTO_INCREMENT,
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `operation` int NOT NULL DEFAULT 0,
  `moneyType` int NOT NULL DEFAULT 0,
  `spent` int NOT NULL DEFAULT 0,
  `get` text,
  `time` datetime DEFAULT NULL,
  PRIMARY KEY (`id`),
  KEY `player` (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

-- Accounts, sign-ins, creation rewards and gift codes (kept here unless SetAccountConnString
-- names an account database).
CREATE TABLE IF NOT EXISTS `t_account` (
  `pid` int NOT NULL,
  `account` varchar(128) DEFAULT NULL,
  `platform` int NOT NULL DEFAULT 0,
  `password` varchar(128) DEFAULT NULL,
  `lastLogin` datetime DEFAULT NULL,
  `registerTime` datetime DEFAULT NULL,
  `lastServer` int NOT NULL DEFAULT 0,
  `platformInfo` text,
  PRIMARY KEY (`pid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_login_session` (
  `sid` int NOT NULL,
  `pid` int NOT NULL,
  `openid` varchar(255) DEFAULT NULL,
  `lastLogin` datetime DEFAULT NULL,
  `giftBag` text,
  KEY `player` (`sid`,`pid`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_create_rewards` (
  `account` varchar(128) NOT NULL,
  `rewardType` int NOT NULL DEFAULT 0,
  `sid` int NOT NULL DEFAULT 0,
  `pid` int NOT NULL DEFAULT 0,
  `reward` text,
  `state` tinyint NOT NULL DEFAULT 0,
  KEY `account` (`account`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_cd_key` (
  `code` varchar(64) NOT NULL,
  `serial` int NOT NULL DEFAULT 0,
  `type` int NOT NULL DEFAULT 0,
  PRIMARY KEY (`code`)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `t_cdkey_reward` (
  `serial` int NOT NULL,
  `name` varchar(255) DEFAULT NULL,
  `desc` text,
  `content` text,
  PRIMARY KEY (`serial`)
) DEFAULT CHARSET=utf8mb4;
