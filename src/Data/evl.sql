-- The game's database: one table per row class of src/Models/DB, the config rows, and the rows of a new save.
-- Texts hold one column per language: text_en (EN), text_zhtw (zhTW), text_zhcn (zhCN).

CREATE TABLE coin_gacha_config (coin_gacha_config_id INTEGER PRIMARY KEY AUTOINCREMENT, coin_gacha_count INTEGER, gacha_coin INTEGER);
CREATE TABLE decoration (decoration_id INTEGER PRIMARY KEY AUTOINCREMENT, sequence INTEGER, name TEXT, description TEXT, decoration_type TEXT, image TEXT, prefab TEXT, can_remove INTEGER, "default" INTEGER, require_blueprint_count INTEGER, prerequisite_quest_id INTEGER, currency_type TEXT, currency_amount INTEGER, salesman_only INTEGER, salesman_weight INTEGER, salesman_min_discount REAL, salesman_max_discount REAL, salesman_dialog TEXT, earn_currency_type TEXT, earn_currency_amount INTEGER, earn_cooldown_time INTEGER);
CREATE TABLE dynamic_quest (dynamic_quest_id INTEGER PRIMARY KEY AUTOINCREMENT, prerequisite_quest_id INTEGER, name TEXT, description TEXT, success_text TEXT, fail_text TEXT, continent TEXT, icon TEXT, coin_reward INTEGER, intel_reward INTEGER, gem_reward INTEGER, phase_token_reward INTEGER, reward_henchman_id INTEGER, start_currency_type TEXT, start_currency_amount INTEGER, start_period INTEGER, henchman_rank INTEGER);
CREATE TABLE event_item (event_item_id INTEGER PRIMARY KEY AUTOINCREMENT, event_id INTEGER, event_item_type TEXT, reference_id INTEGER, rarity TEXT, weight INTEGER);
CREATE TABLE evil_leader ("index" INTEGER PRIMARY KEY AUTOINCREMENT, require_amount INTEGER, step_up_limit INTEGER);
CREATE TABLE general_config (general_config_id INTEGER PRIMARY KEY AUTOINCREMENT, key TEXT, value INTEGER);
CREATE TABLE henchman (henchman_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, henchman_type TEXT, growth_type TEXT, rank INTEGER, platform TEXT, body TEXT, earn_coin_period INTEGER, earn_intel_period INTEGER, earn_gem_period INTEGER, gem_chance REAL, hit_period REAL, crit_chance REAL, bonus_accuracy_multiplier REAL, trade_success_intel_multiplier REAL, trade_fail_intel_multiplier REAL, fail_disable_period INTEGER, recover_period INTEGER, movement_speed REAL, recommend_gem INTEGER, frenzy_chance REAL);
CREATE TABLE henchman_count_config (henchman_count_config_id INTEGER PRIMARY KEY AUTOINCREMENT, active_henchman_count INTEGER, next_start_mission_time INTEGER, next_finish_mission_time INTEGER, agent_visit_period_min INTEGER, agent_visit_period_max INTEGER, henchman_sleep_cooldown_time INTEGER);
CREATE TABLE henchman_rank_config (rank INTEGER PRIMARY KEY, coin_gacha_chance REAL, gem_gacha_chance REAL, mission_coin_weight INTEGER, mission_gem_weight INTEGER, mission_resource_weight INTEGER, mission_blueprint_weight INTEGER, mission_min_coin_portion REAL, mission_max_coin_portion REAL, mission_min_coin_cap INTEGER, mission_max_coin_cap INTEGER, mission_min_buy_in_gem INTEGER, mission_max_buy_in_gem INTEGER, mission_recover_gem INTEGER);
CREATE TABLE henchman_skill (henchman_skill_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, description TEXT, icon TEXT);
CREATE TABLE henchman_skill_level (henchman_skill_level_id INTEGER PRIMARY KEY AUTOINCREMENT, henchman_id INTEGER, henchman_skill_id INTEGER, display_skill_name TEXT, level INTEGER, amount REAL);
CREATE TABLE henchman_text (henchman_text_id INTEGER PRIMARY KEY AUTOINCREMENT, henchman_id INTEGER, henchman_text_type TEXT, text_en TEXT, text_zhtw TEXT, text_zhcn TEXT);
CREATE TABLE henchman_upgrade (henchman_upgrade_id INTEGER PRIMARY KEY AUTOINCREMENT, growth_type TEXT, level INTEGER, earn_coin INTEGER, earn_intel INTEGER, accuracy REAL, health INTEGER, combat_min INTEGER, combat_max INTEGER, upgrade_currency_type TEXT, upgrade_currency_cost INTEGER, agent_combat_multiplier REAL);
CREATE TABLE initial_config (initial_config_id INTEGER PRIMARY KEY AUTOINCREMENT, initial_coin INTEGER, initial_gem INTEGER, initial_intel INTEGER, first_gacha_henchman_id INTEGER, initial_mission_profit_count INTEGER);
CREATE TABLE mail (mail_id INTEGER PRIMARY KEY AUTOINCREMENT, description TEXT, mail_type TEXT, watch_ads INTEGER, amount REAL, min_coin_cap INTEGER, max_coin_cap INTEGER, duration INTEGER, weight INTEGER);
CREATE TABLE mission (mission_id INTEGER PRIMARY KEY AUTOINCREMENT, mission_type TEXT, currency_type TEXT, mission_name TEXT, investment_icon TEXT, decoration_id INTEGER, blueprint_coin_portion REAL, resource_id INTEGER, resource_share_count_min INTEGER, resource_share_count_max INTEGER, resource_share_price INTEGER);
CREATE TABLE mission_zone (mission_zone_id INTEGER PRIMARY KEY AUTOINCREMENT, accuracy REAL, zone1 REAL, zone2 REAL, zone3 REAL, zone4 REAL);
CREATE TABLE news (news_id INTEGER PRIMARY KEY AUTOINCREMENT, news_type TEXT, reference_id INTEGER, price_change_factor INTEGER, text_en TEXT, text_zhtw TEXT, text_zhcn TEXT);
CREATE TABLE news_config (news_config_id INTEGER PRIMARY KEY AUTOINCREMENT, news_type TEXT, chance REAL);
CREATE TABLE npc_text (npc_text_id INTEGER PRIMARY KEY AUTOINCREMENT, npc_text_type TEXT, character_type TEXT, text_en TEXT, text_zhtw TEXT, text_zhcn TEXT);
CREATE TABLE other_text (other_text_id INTEGER PRIMARY KEY AUTOINCREMENT, other_text_type TEXT, reference_id INTEGER, text_en TEXT, text_zhtw TEXT, text_zhcn TEXT);
CREATE TABLE player_investment (player_investment_id INTEGER PRIMARY KEY AUTOINCREMENT, investment_name TEXT, investment_description TEXT, icon TEXT, investment_type TEXT, unlock_currency_type TEXT, unlock_currency_amount INTEGER, unit_max_price REAL, unit_min_price REAL, change_price_unit REAL, unit_per_share INTEGER, max_share_count INTEGER, investment_refresh_time INTEGER);
CREATE TABLE player_investment_pattern (player_investment_pattern_id INTEGER PRIMARY KEY AUTOINCREMENT, investment_id INTEGER, pattern INTEGER, up_chance REAL, change_price_bound INTEGER, refresh_count INTEGER, weight INTEGER);
CREATE TABLE player_skill (player_skill_id INTEGER PRIMARY KEY AUTOINCREMENT, "order" INTEGER, name TEXT, display_name TEXT, description TEXT, icon TEXT, player_skill_type TEXT, require_player_skill_id INTEGER, require_player_skill_level INTEGER);
CREATE TABLE player_skill_level (player_skill_upgrade_id INTEGER PRIMARY KEY AUTOINCREMENT, player_skill_id INTEGER, level INTEGER, upgrade_currency_type TEXT, upgrade_currency_cost INTEGER, amount REAL, duration INTEGER, cooldown_time INTEGER);
CREATE TABLE quest (quest_id INTEGER PRIMARY KEY AUTOINCREMENT, prerequisite_quest_id INTEGER, name TEXT, description TEXT, success_text TEXT, fail_text TEXT, continent TEXT, icon TEXT, coin_reward INTEGER, intel_reward INTEGER, gem_reward INTEGER, phase_token_reward INTEGER, reward_henchman_id INTEGER, start_currency_type TEXT, start_currency_amount INTEGER, start_period INTEGER, henchman_rank INTEGER, override_accuracy REAL);
CREATE TABLE quest_slot (slot INTEGER PRIMARY KEY, quest_slot_type TEXT, prerequisite_quest_id INTEGER);
CREATE TABLE quest_task (quest_task_id INTEGER PRIMARY KEY AUTOINCREMENT, quest_id INTEGER, dynamic_quest_id INTEGER, task_type TEXT, reference_value INTEGER);
CREATE TABLE quest_task_type (quest_task_type_id INTEGER PRIMARY KEY AUTOINCREMENT, quest_type TEXT, task_type TEXT, description TEXT, icon TEXT);
CREATE TABLE rush_gem_config (rush_gem_config_id INTEGER PRIMARY KEY AUTOINCREMENT, max_period INTEGER, gem_multiplier REAL);
CREATE TABLE schedule_notification (schedule_notification_id INTEGER PRIMARY KEY AUTOINCREMENT, text_en TEXT, text_zhtw TEXT, text_zhcn TEXT);
CREATE TABLE store_product (store_product_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, product_type TEXT, duration INTEGER, amount REAL, bonus TEXT, description TEXT, sku TEXT, purchase_type TEXT, purchase_cost REAL, icon TEXT, bundle_duration INTEGER, bundle_value TEXT);
CREATE TABLE store_product_bundle (store_product_bundle_id INTEGER PRIMARY KEY AUTOINCREMENT, store_product_id INTEGER, currency_type TEXT, amount INTEGER, henchman_id INTEGER, decoration_id INTEGER);
CREATE TABLE tutorial_text (tutorial_text_id INTEGER PRIMARY KEY AUTOINCREMENT, tutorial_name TEXT, text_en TEXT, text_zhtw TEXT, text_zhcn TEXT);
CREATE TABLE ui_text (ui_text_id INTEGER PRIMARY KEY AUTOINCREMENT, ui_text_name TEXT, text_en TEXT, text_zhtw TEXT, text_zhcn TEXT);
CREATE TABLE user_achievement (user_achievement_id INTEGER PRIMARY KEY AUTOINCREMENT, achievement_type TEXT, rating INTEGER, amount INTEGER);
CREATE TABLE user_agent (user_agent_id INTEGER PRIMARY KEY AUTOINCREMENT, agent_id INTEGER, action_type TEXT, action_remain_time INTEGER, current_health INTEGER, total_health INTEGER, combat_min INTEGER, combat_max INTEGER);
CREATE TABLE user_buff (user_buff_id INTEGER PRIMARY KEY AUTOINCREMENT, amount REAL, buff_type TEXT, remain_time INTEGER);
CREATE TABLE user_data (user_id INTEGER PRIMARY KEY AUTOINCREMENT, user_coin INTEGER, user_gem INTEGER, user_intel INTEGER, user_phase_token INTEGER, inited INTEGER, launch_time INTEGER, launch_version TEXT, game_time REAL, sign_out_time INTEGER, start_mission_remain_time INTEGER, finish_mission_remain_time INTEGER, news_remain_time INTEGER, henchman_sleep_remain_time INTEGER, ads_gem_remain_time INTEGER, offline_vault_coin INTEGER, gem_gacha_rank_4_count INTEGER, event_gacha_duplicate_count INTEGER);
CREATE TABLE user_decoration (decoration_id INTEGER PRIMARY KEY, blueprint_count INTEGER, is_owned INTEGER);
CREATE TABLE user_decoration_spot (user_decoration_spot_id INTEGER PRIMARY KEY AUTOINCREMENT, decoration_id INTEGER, decoration_type TEXT, show INTEGER, earn_currency_remain_time INTEGER);
CREATE TABLE user_event (event_id INTEGER PRIMARY KEY, bonus_collected INTEGER);
CREATE TABLE user_evil_leader (user_evil_leader_id INTEGER PRIMARY KEY AUTOINCREMENT, "index" INTEGER, amount INTEGER, require_amount INTEGER, action_type TEXT, action_remain_time INTEGER, next_require_amount INTEGER);
CREATE TABLE user_henchman (henchman_id INTEGER PRIMARY KEY, level INTEGER, skill_level INTEGER, earn_coin_remain_time INTEGER, earn_intel_remain_time INTEGER, earn_gem_remain_time INTEGER, action_remain_time INTEGER, action_type TEXT, current_health INTEGER, total_health INTEGER, is_owned INTEGER, is_new INTEGER);
CREATE TABLE user_henchman_spot (user_henchman_spot_id INTEGER PRIMARY KEY AUTOINCREMENT, henchman_id INTEGER, spot INTEGER, show INTEGER);
CREATE TABLE user_mail (user_mail_id INTEGER PRIMARY KEY AUTOINCREMENT, mail_id INTEGER, amount INTEGER, action_type TEXT, action_remain_time INTEGER, ads_watched INTEGER);
CREATE TABLE user_mission (user_mission_id INTEGER PRIMARY KEY AUTOINCREMENT, mission_id INTEGER, spot INTEGER, resource_share_count INTEGER, buy_price INTEGER, sell_price INTEGER, finish_zone INTEGER, action_type TEXT, action_remain_time INTEGER);
CREATE TABLE user_news_record (user_news_record_id INTEGER PRIMARY KEY AUTOINCREMENT, news_id INTEGER, publish_game_time REAL, henchman_id INTEGER, investment_id INTEGER, investment_amount INTEGER, decoration_id INTEGER);
CREATE TABLE user_player (user_player_id INTEGER PRIMARY KEY AUTOINCREMENT, player_name TEXT, player_character_id INTEGER, action_type TEXT, action_remain_time INTEGER);
CREATE TABLE user_player_investment (user_player_investment_id INTEGER PRIMARY KEY AUTOINCREMENT, investment_id INTEGER, share_count INTEGER, buy_price REAL, current_price REAL, chart_price_1 REAL, chart_price_2 REAL, chart_price_3 REAL, chart_price_4 REAL, remain_refresh_time INTEGER, current_pattern INTEGER, remain_pattern_count INTEGER, unlocked INTEGER, news_id INTEGER);
CREATE TABLE user_player_skill (player_skill_id INTEGER PRIMARY KEY, level INTEGER, action_type TEXT, action_remain_time INTEGER);
CREATE TABLE user_quest (quest_id INTEGER PRIMARY KEY, henchman_id INTEGER, action_type TEXT, action_remain_time INTEGER);
CREATE TABLE user_quest_slot (slot INTEGER PRIMARY KEY, quest_id INTEGER, dynamic_quest_id INTEGER, henchman_id INTEGER, action_type TEXT, action_remain_time INTEGER);
CREATE TABLE user_quest_task (user_quest_task_id INTEGER PRIMARY KEY AUTOINCREMENT, slot INTEGER, quest_task_id INTEGER, value INTEGER);
CREATE TABLE user_recommend_henchman (user_recommend_henchman_id INTEGER PRIMARY KEY AUTOINCREMENT, henchman_id INTEGER, action_type TEXT, action_remain_time INTEGER);
CREATE TABLE user_salesman (user_salesman_id INTEGER PRIMARY KEY AUTOINCREMENT, decoration_id INTEGER, action_type TEXT, action_remain_time INTEGER, discount REAL);
CREATE TABLE achievement (achievement_id INTEGER PRIMARY KEY AUTOINCREMENT, achievement_type TEXT, rating INTEGER, amount INTEGER, reward_type TEXT, reward_amount INTEGER, icon TEXT);
CREATE TABLE user_stats (user_stats_id INTEGER PRIMARY KEY AUTOINCREMENT, paid INTEGER, max_player_investment_profit INTEGER, achievement_gems INTEGER);
CREATE TABLE user_tutorial (tutorial_name TEXT PRIMARY KEY, action_type TEXT);
CREATE TABLE agent (agent_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, health INTEGER, combat_min INTEGER, combat_max INTEGER);
CREATE TABLE agent_text (agent_text_id INTEGER PRIMARY KEY AUTOINCREMENT, agent_id INTEGER, agent_text_type TEXT, text_en TEXT, text_zhtw TEXT, text_zhcn TEXT);
CREATE TABLE event (event_id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, start_time INTEGER, end_time INTEGER);
CREATE TABLE user_store_product_bundle (user_store_product_bundle_id INTEGER PRIMARY KEY AUTOINCREMENT, store_product_id INTEGER, remain_time INTEGER);

-- Config
INSERT INTO general_config (key, value) VALUES ('GemTapCountMin', 20), ('GemTapCountMax', 30), ('IntelTapCountMin', 5), ('IntelTapCountMax', 10), ('QuestSelectHenchmanGem', 10), ('IdleAnimationTime', 2);
INSERT INTO initial_config (initial_coin, initial_gem, initial_intel, first_gacha_henchman_id, initial_mission_profit_count) VALUES (100, 50, 0, 1, 0);
INSERT INTO rush_gem_config (max_period, gem_multiplier) VALUES (60, 0.1), (600, 0.05), (3600, 0.03), (86400, 0.02);

-- Henchmen: rank 4 and up are premium
INSERT INTO henchman (henchman_id, name, henchman_type, growth_type, rank, platform, body, earn_coin_period, earn_intel_period, earn_gem_period, gem_chance, hit_period, crit_chance, bonus_accuracy_multiplier, trade_success_intel_multiplier, trade_fail_intel_multiplier, fail_disable_period, recover_period, movement_speed, recommend_gem, frenzy_chance) VALUES
(1, 'Rookie', 'Coin', 'Coin', 1, 'All', 'henchman_1', 10, 20, 600, 0.01, 1, 0.1, 1, 1, 0.5, 60, 300, 1, 20, 0.05),
(2, 'Snoop', 'Intel', 'Intel', 2, 'All', 'henchman_2', 10, 20, 600, 0.01, 1, 0.1, 1, 1, 0.5, 60, 300, 1, 30, 0.05),
(3, 'Bruiser', 'Combat', 'Combat', 4, 'All', 'henchman_3', 10, 20, 600, 0.01, 1, 0.2, 1, 1, 0.5, 60, 300, 1, 100, 0.05),
(4, 'Tycoon', 'Coin', 'Coin', 4, 'All', 'henchman_4', 10, 20, 600, 0.02, 1, 0.1, 1, 1, 0.5, 60, 300, 1, 120, 0.05),
(5, 'Whisper', 'Intel', 'Intel', 5, 'All', 'henchman_5', 10, 20, 600, 0.02, 1, 0.1, 1, 1, 0.5, 60, 300, 1, 150, 0.05),
(6, 'Warlord', 'Combat', 'Combat', 6, 'All', 'henchman_6', 10, 20, 600, 0.03, 1, 0.3, 1, 1, 0.5, 60, 300, 1, 200, 0.05);
INSERT INTO henchman_upgrade (growth_type, level, earn_coin, earn_intel, accuracy, health, combat_min, combat_max, upgrade_currency_type, upgrade_currency_cost, agent_combat_multiplier) VALUES
('Coin', 1, 5, 0, 0.5, 100, 5, 10, 'Coin', 0, 1), ('Coin', 2, 10, 0, 0.55, 120, 6, 12, 'Coin', 50, 1), ('Coin', 3, 20, 0, 0.6, 140, 7, 14, 'Coin', 150, 1), ('Coin', 4, 40, 0, 0.65, 160, 8, 16, 'Coin', 400, 1), ('Coin', 5, 80, 0, 0.7, 180, 9, 18, 'Coin', 1000, 1),
('Intel', 1, 0, 1, 0.6, 80, 4, 8, 'Coin', 0, 1), ('Intel', 2, 0, 2, 0.65, 95, 5, 10, 'Coin', 60, 1), ('Intel', 3, 0, 4, 0.7, 110, 6, 12, 'Coin', 180, 1), ('Intel', 4, 0, 8, 0.75, 125, 7, 14, 'Coin', 500, 1), ('Intel', 5, 0, 16, 0.8, 140, 8, 16, 'Coin', 1200, 1),
('Combat', 1, 0, 0, 0.4, 200, 15, 25, 'Coin', 0, 1), ('Combat', 2, 0, 0, 0.45, 240, 20, 32, 'Coin', 80, 1), ('Combat', 3, 0, 0, 0.5, 280, 26, 40, 'Coin', 240, 1), ('Combat', 4, 0, 0, 0.55, 320, 33, 50, 'Coin', 600, 1), ('Combat', 5, 0, 0, 0.6, 360, 40, 60, 'Coin', 1500, 1);
INSERT INTO henchman_skill (henchman_skill_id, name, description, icon) VALUES (1, 'CombatUp', '', 'skill_combat'), (2, 'EarnBoostUp', '', 'skill_coin'), (3, 'AccuracyUp', '', 'skill_accuracy'), (4, 'HealthUp', '', 'skill_health');
INSERT INTO henchman_skill_level (henchman_id, henchman_skill_id, display_skill_name, level, amount) VALUES
(3, 1, 'Iron Fist', 1, 5), (3, 1, 'Iron Fist', 2, 10), (3, 1, 'Iron Fist', 3, 15), (3, 1, 'Iron Fist', 4, 20), (3, 1, 'Iron Fist', 5, 25),
(4, 2, 'Golden Touch', 1, 5), (4, 2, 'Golden Touch', 2, 10), (4, 2, 'Golden Touch', 3, 15), (4, 2, 'Golden Touch', 4, 20), (4, 2, 'Golden Touch', 5, 25),
(5, 3, 'Sharp Eyes', 1, 5), (5, 3, 'Sharp Eyes', 2, 10), (5, 3, 'Sharp Eyes', 3, 15), (5, 3, 'Sharp Eyes', 4, 20), (5, 3, 'Sharp Eyes', 5, 25),
(6, 4, 'War Cry', 1, 5), (6, 4, 'War Cry', 2, 10), (6, 4, 'War Cry', 3, 15), (6, 4, 'War Cry', 4, 20), (6, 4, 'War Cry', 5, 25);
INSERT INTO henchman_text (henchman_id, henchman_text_type, text_en, text_zhtw, text_zhcn) VALUES
(1, 'Name', 'Rookie', '菜鳥', '菜鸟'), (1, 'Description', 'Eager to earn a coin.', '渴望賺錢。', '渴望赚钱。'),
(2, 'Name', 'Snoop', '探子', '探子'), (2, 'Description', 'Hears every whisper.', '聽見每句耳語。', '听见每句耳语。'),
(3, 'Name', 'Bruiser', '打手', '打手'), (3, 'Description', 'Hits first, asks later.', '先動手再說。', '先动手再说。'), (3, 'HenchmanSkillName', 'Iron Fist', '鐵拳', '铁拳'),
(4, 'Name', 'Tycoon', '大亨', '大亨'), (4, 'Description', 'Money follows him.', '錢跟著他走。', '钱跟着他走。'), (4, 'HenchmanSkillName', 'Golden Touch', '點金手', '点金手'),
(5, 'Name', 'Whisper', '耳語者', '耳语者'), (5, 'Description', 'Knows what you know.', '知道你所知道的。', '知道你所知道的。'), (5, 'HenchmanSkillName', 'Sharp Eyes', '銳眼', '锐眼'),
(6, 'Name', 'Warlord', '軍閥', '军阀'), (6, 'Description', 'Leads from the front.', '身先士卒。', '身先士卒。'), (6, 'HenchmanSkillName', 'War Cry', '戰吼', '战吼');

-- Player skills: 101 boss tap, 102 offline vault cap, 103 intel tap, 104 gem tap, 301/302 stock/resource licence
INSERT INTO player_skill (player_skill_id, "order", name, display_name, description, icon, player_skill_type, require_player_skill_id, require_player_skill_level) VALUES
(101, 1, 'BossTap', 'Boss Tap', '', 'skill_boss_tap', 'Passive', 0, 0), (102, 2, 'OfflineVault', 'Offline Vault', '', 'skill_vault', 'Passive', 0, 0),
(103, 3, 'IntelTap', 'Intel Tap', '', 'skill_intel_tap', 'Passive', 0, 0), (104, 4, 'GemTap', 'Gem Tap', '', 'skill_gem_tap', 'Passive', 0, 0),
(301, 5, 'StockLicence', 'Stock Licence', '', 'icon_license_stock', 'Passive', 0, 0), (302, 6, 'ResourceLicence', 'Resource Licence', '', 'icon_license_resource', 'Passive', 0, 0);
INSERT INTO player_skill_level (player_skill_id, level, upgrade_currency_type, upgrade_currency_cost, amount, duration, cooldown_time) VALUES
(101, 1, 'Coin', 0, 1, 0, 0), (101, 2, 'Coin', 100, 2, 0, 0), (101, 3, 'Coin', 500, 4, 0, 0), (101, 4, 'Coin', 2000, 8, 0, 0), (101, 5, 'Coin', 8000, 16, 0, 0),
(102, 1, 'Coin', 0, 1000, 0, 0), (102, 2, 'Coin', 200, 2000, 0, 0), (102, 3, 'Coin', 1000, 5000, 0, 0), (102, 4, 'Coin', 4000, 10000, 0, 0), (102, 5, 'Coin', 15000, 20000, 0, 0),
(103, 1, 'Intel', 20, 10, 0, 0), (103, 2, 'Intel', 60, 20, 0, 0), (103, 3, 'Intel', 150, 30, 0, 0),
(104, 1, 'Intel', 30, 10, 0, 0), (104, 2, 'Intel', 90, 20, 0, 0), (104, 3, 'Intel', 200, 30, 0, 0),
(301, 1, 'Coin', 500, 10, 0, 0), (301, 2, 'Coin', 2000, 20, 0, 0), (301, 3, 'Coin', 8000, 30, 0, 0),
(302, 1, 'Coin', 800, 10, 0, 0), (302, 2, 'Coin', 3000, 20, 0, 0), (302, 3, 'Coin', 10000, 30, 0, 0);
INSERT INTO player_investment (player_investment_id, investment_name, investment_description, icon, investment_type, unlock_currency_type, unlock_currency_amount, unit_max_price, unit_min_price, change_price_unit, unit_per_share, max_share_count, investment_refresh_time) VALUES
(1, 'Evil Corp', '', 'stock_1', 'Stock', 'Coin', 100, 50, 10, 1, 10, 10, 30), (2, 'Shady Bank', '', 'stock_2', 'Stock', 'Coin', 1000, 200, 50, 5, 10, 10, 30),
(3, 'Gold', '', 'resource_1', 'Resource', 'Coin', 100, 300, 100, 10, 5, 10, 60), (4, 'Oil', '', 'resource_2', 'Resource', 'Coin', 1000, 600, 200, 20, 5, 10, 60);

-- Quests
INSERT INTO quest (quest_id, prerequisite_quest_id, name, description, success_text, fail_text, continent, icon, coin_reward, intel_reward, gem_reward, phase_token_reward, reward_henchman_id, start_currency_type, start_currency_amount, start_period, henchman_rank, override_accuracy) VALUES
(1, 0, 'First Steps', '', '', '', 'Asia', 'quest_1', 500, 10, 5, 0, 0, 'Coin', 0, 60, 1, 0), (2, 1, 'Growing Gang', '', '', '', 'Asia', 'quest_2', 2000, 20, 10, 0, 0, 'Coin', 100, 120, 2, 0.6);
INSERT INTO quest_task_type (quest_task_type_id, quest_type, task_type, description, icon) VALUES
(1, 'Main', 'GetBossTap', '', 'task_boss_tap'), (2, 'Main', 'GetIntel', '', 'task_intel'), (3, 'Main', 'HaveHenchmanTypeCoin', '', 'task_coin_henchman'), (4, 'Main', 'UpgradeHenchman', '', 'task_upgrade'),
(5, 'Main', 'HaveStock', '', 'task_stock'), (6, 'Main', 'HaveDecoration', '', 'task_decoration'), (7, 'Main', 'HaveHenchman', '', 'task_henchman'), (8, 'Main', 'GetGachaCount', '', 'task_gacha');
INSERT INTO quest_task (quest_task_id, quest_id, dynamic_quest_id, task_type, reference_value) VALUES
(1, 1, 0, 'GetBossTap', 20), (2, 1, 0, 'GetIntel', 10), (3, 1, 0, 'HaveHenchmanTypeCoin', 1), (4, 1, 0, 'UpgradeHenchman', 2),
(5, 2, 0, 'HaveStock', 1), (6, 2, 0, 'HaveDecoration', 3), (7, 2, 0, 'HaveHenchman', 2), (8, 2, 0, 'GetGachaCount', 1);

-- Achievements: one row per type and rating
INSERT INTO achievement (achievement_id, achievement_type, rating, amount, reward_type, reward_amount, icon) VALUES
(1, 'BossTap', 1, 100, 'Gem', 5, 'achievement_boss_tap'), (2, 'BossTap', 2, 1000, 'Gem', 10, 'achievement_boss_tap'), (3, 'BossTap', 3, 10000, 'Gem', 20, 'achievement_boss_tap'),
(4, 'HenchmanUpgrade', 1, 5, 'Gem', 5, 'achievement_upgrade'), (5, 'HenchmanUpgrade', 2, 25, 'Gem', 10, 'achievement_upgrade'), (6, 'HenchmanUpgrade', 3, 100, 'Gem', 20, 'achievement_upgrade');

-- Decorations, mails, store, news
INSERT INTO decoration (decoration_id, sequence, name, description, decoration_type, image, prefab, can_remove, "default", require_blueprint_count, prerequisite_quest_id, currency_type, currency_amount, salesman_only, salesman_weight, salesman_min_discount, salesman_max_discount, salesman_dialog, earn_currency_type, earn_currency_amount, earn_cooldown_time) VALUES
(1, 1, 'Old Chair', '', 'BossSpot', 'boss_spot_1', 'boss_spot_1', 0, 1, 0, 0, 'Coin', 0, 0, 0, 1, 1, '', 'Coin', 0, 0),
(2, 2, 'Steel Throne', '', 'BossSpot', 'boss_spot_2', 'boss_spot_2', 1, 0, 0, 0, 'Coin', 5000, 0, 10, 0.7, 0.9, '', 'Coin', 0, 0),
(3, 3, 'Golden Throne', '', 'BossSpot', 'boss_spot_3', 'boss_spot_3', 1, 0, 0, 0, 'Gem', 100, 1, 10, 0.5, 0.8, '', 'Coin', 0, 0);
INSERT INTO mail (mail_id, description, mail_type, watch_ads, amount, min_coin_cap, max_coin_cap, duration, weight) VALUES
(1, '', 'CoinDrop', 0, 0.1, 100, 100000, 0, 10), (2, '', 'GemDrop', 1, 5, 0, 0, 0, 5), (3, '', 'AutoEarnCoin', 1, 5, 0, 0, 60, 5), (4, '', 'MajorTrade', 0, 0.5, 0, 0, 60, 5);
INSERT INTO store_product (store_product_id, name, product_type, duration, amount, bonus, description, sku, purchase_type, purchase_cost, icon, bundle_duration, bundle_value) VALUES
(1, 'Pile of Gems', 'Gem', 0, 100, '', '', 'gem_100', 'IAP', 0.99, 'store_gem_1', 0, ''), (2, 'Bag of Gems', 'Gem', 0, 550, '', '', 'gem_550', 'IAP', 4.99, 'store_gem_2', 0, ''),
(3, 'Chest of Gems', 'Gem', 0, 1200, '', '', 'gem_1200', 'IAP', 9.99, 'store_gem_3', 0, ''),
(4, 'Token Pack', 'PhaseToken', 0, 10, '', '', 'phase_token_10', 'IAP', 1.99, 'store_token_1', 0, ''), (5, 'Token Crate', 'PhaseToken', 0, 60, '', '', 'phase_token_60', 'IAP', 9.99, 'store_token_2', 0, '');
INSERT INTO news (news_type, reference_id, price_change_factor, text_en, text_zhtw, text_zhcn) VALUES ('NewMaxProfit', 0, 0, 'New record profit!', '創下利潤新紀錄！', '创下利润新纪录！');

-- Texts
INSERT INTO ui_text (ui_text_name, text_en, text_zhtw, text_zhcn) VALUES
('AlertPanelText2', 'Purchases restored.', '已恢復購買。', '已恢复购买。'), ('AlertPanelText3', 'Nothing to restore.', '沒有可恢復的購買。', '没有可恢复的购买。'),
('MusicText', 'Music', '音樂', '音乐'), ('SoundText', 'Sound', '音效', '音效'), ('NotificationText', 'Notification', '通知', '通知'),
('OnText', 'On', '開', '开'), ('OffText', 'Off', '關', '关'), ('LowText', 'Low', '低', '低'), ('MediumText', 'Medium', '中', '中'), ('HighText', 'High', '高', '高'),
('AutoEarnCoinText', 'Earn {0} coins a second for {1} seconds', '{1} 秒內每秒賺取 {0} 金幣', '{1} 秒内每秒赚取 {0} 金币'),
('MajorTradeText', 'Trade profit +{0}% for {1} seconds', '{1} 秒內交易利潤 +{0}%', '{1} 秒内交易利润 +{0}%'),
('BuyPlayerInvestmentPanelText3', 'No licence', '未取得執照', '未取得执照'), ('BuyPlayerInvestmentPanelText4', 'more lots', '交易量', '交易量'),
('BuyText', 'Buy', '購買', '购买'), ('UpgradeText', 'Upgrade', '升級', '升级'), ('CurrencyStorePanelText1', 'Not enough {0}', '{0}不足', '{0}不足'),
('HenchmanDetailPanelText1', 'Skill:', '技能：', '技能：'), ('HenchmanDetailPanelText4', 'Recovering', '恢復中', '恢复中'), ('HenchmanDetailPanelText5', 'Dismiss', '解僱', '解雇'),
('LevelText', 'Lv.', '等級', '等级'), ('LevelMaxText', 'Max Level', '最高等級', '最高等级'), ('Minute', 'min', '分鐘', '分钟'), ('TypeText', 'Type', '類型', '类型'),
('CoinText', 'Coin', '金幣', '金币'), ('IntelText', 'Intel', '情報', '情报'), ('CombatText', 'Combat', '戰鬥', '战斗'),
('CoinsText', 'Coins', '金幣', '金币'), ('GemsText', 'Gems', '寶石', '宝石'), ('IntelsText', 'Intel', '情報', '情报'), ('PhaseTokensText', 'Phase Tokens', '階段代幣', '阶段代币');
INSERT INTO other_text (other_text_type, reference_id, text_en, text_zhtw, text_zhcn) VALUES
('HenchmanSkillDescription', 1, '+[AMOUNT]% combat for [CLASS] henchmen up to rank [RANK].', '階級 [RANK] 以下的 [CLASS] 手下戰鬥力 +[AMOUNT]%。', '阶级 [RANK] 以下的 [CLASS] 手下战斗力 +[AMOUNT]%。'),
('HenchmanSkillDescription', 2, '+[AMOUNT]% coins for [CLASS] henchmen up to rank [RANK].', '階級 [RANK] 以下的 [CLASS] 手下金幣 +[AMOUNT]%。', '阶级 [RANK] 以下的 [CLASS] 手下金币 +[AMOUNT]%。'),
('HenchmanSkillDescription', 3, '+[AMOUNT]% accuracy for [CLASS] henchmen up to rank [RANK].', '階級 [RANK] 以下的 [CLASS] 手下命中率 +[AMOUNT]%。', '阶级 [RANK] 以下的 [CLASS] 手下命中率 +[AMOUNT]%。'),
('HenchmanSkillDescription', 4, '+[AMOUNT]% health for [CLASS] henchmen up to rank [RANK].', '階級 [RANK] 以下的 [CLASS] 手下生命 +[AMOUNT]%。', '阶级 [RANK] 以下的 [CLASS] 手下生命 +[AMOUNT]%。'),
('PlayerSkillName', 101, 'Boss Tap', '老大點擊', '老大点击'), ('PlayerSkillName', 102, 'Offline Vault', '離線金庫', '离线金库'), ('PlayerSkillName', 103, 'Intel Tap', '情報點擊', '情报点击'),
('PlayerSkillName', 104, 'Gem Tap', '寶石點擊', '宝石点击'), ('PlayerSkillName', 301, 'Stock Licence', '股票執照', '股票执照'), ('PlayerSkillName', 302, 'Resource Licence', '資源執照', '资源执照'),
('PlayerInvestmentName', 1, 'Evil Corp', '邪惡集團', '邪恶集团'), ('PlayerInvestmentName', 2, 'Shady Bank', '黑心銀行', '黑心银行'), ('PlayerInvestmentName', 3, 'Gold', '黃金', '黄金'), ('PlayerInvestmentName', 4, 'Oil', '石油', '石油'),
('QuestTaskDescription', 1, 'Tap the boss [VALUE] times', '點擊老大 [VALUE] 次', '点击老大 [VALUE] 次'), ('QuestTaskDescription', 2, 'Gather [VALUE] intel', '收集 [VALUE] 情報', '收集 [VALUE] 情报'),
('QuestTaskDescription', 3, 'Own [VALUE] coin henchmen', '擁有 [VALUE] 名金幣手下', '拥有 [VALUE] 名金币手下'), ('QuestTaskDescription', 4, 'Upgrade henchmen [VALUE] times', '升級手下 [VALUE] 次', '升级手下 [VALUE] 次'),
('QuestTaskDescription', 5, 'Fill up on [NAME]', '買滿 [NAME]', '买满 [NAME]'), ('QuestTaskDescription', 6, 'Place the [NAME]', '擺放 [NAME]', '摆放 [NAME]'),
('QuestTaskDescription', 7, 'Hire [NAME]', '招募 [NAME]', '招募 [NAME]'), ('QuestTaskDescription', 8, 'Hire henchmen [VALUE] times', '招募手下 [VALUE] 次', '招募手下 [VALUE] 次'),
('AchievementName', 1, 'Boss Tapper I', '老大點擊者 I', '老大点击者 I'), ('AchievementName', 2, 'Boss Tapper II', '老大點擊者 II', '老大点击者 II'), ('AchievementName', 3, 'Boss Tapper III', '老大點擊者 III', '老大点击者 III'),
('AchievementName', 4, 'Trainer I', '訓練師 I', '训练师 I'), ('AchievementName', 5, 'Trainer II', '訓練師 II', '训练师 II'), ('AchievementName', 6, 'Trainer III', '訓練師 III', '训练师 III'),
('DecorationName', 1, 'Old Chair', '舊椅子', '旧椅子'), ('DecorationName', 2, 'Steel Throne', '鋼鐵王座', '钢铁王座'), ('DecorationName', 3, 'Golden Throne', '黃金王座', '黄金王座'),
('DecorationSalesmanDialog', 1, 'A classic seat.', '經典座椅。', '经典座椅。'), ('DecorationSalesmanDialog', 2, 'Sturdy and cheap, today only!', '堅固又便宜，只限今天！', '坚固又便宜，只限今天！'),
('DecorationSalesmanDialog', 3, 'Fit for a true boss!', '真正的老大才配得上！', '真正的老大才配得上！'),
('MailDescription', 1, 'A bag of coins fell off a truck.', '一袋金幣從卡車上掉了下來。', '一袋金币从卡车上掉了下来。'), ('MailDescription', 2, 'Free gems for you!', '免費寶石送給你！', '免费宝石送给你！'),
('MailDescription', 3, 'Coins pour in on their own.', '金幣自動流入。', '金币自动流入。'), ('MailDescription', 4, 'A big deal is on the table.', '一筆大交易正在進行。', '一笔大交易正在进行。'),
('StoreProductName', 1, 'Pile of Gems', '一堆寶石', '一堆宝石'), ('StoreProductName', 2, 'Bag of Gems', '一袋寶石', '一袋宝石'), ('StoreProductName', 3, 'Chest of Gems', '一箱寶石', '一箱宝石'),
('StoreProductName', 4, 'Token Pack', '代幣包', '代币包'), ('StoreProductName', 5, 'Token Crate', '代幣箱', '代币箱');

-- A new save: DateTime columns hold .NET ticks, set to the moment the save is made
INSERT INTO user_data (user_id, user_coin, user_gem, user_intel, user_phase_token, inited, launch_time, launch_version, game_time, sign_out_time, start_mission_remain_time, finish_mission_remain_time, news_remain_time, henchman_sleep_remain_time, ads_gem_remain_time, offline_vault_coin, gem_gacha_rank_4_count, event_gacha_duplicate_count) VALUES
(1, 0, 0, 0, 0, 0, strftime('%s', 'now') * 10000000 + 621355968000000000, '', 0, strftime('%s', 'now') * 10000000 + 621355968000000000, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO user_player (user_player_id, player_name, player_character_id, action_type, action_remain_time) VALUES (1, '', 0, 'Idle', 0);
INSERT INTO user_stats (user_stats_id, paid, max_player_investment_profit, achievement_gems) VALUES (1, 0, 0, 0);
INSERT INTO user_player_skill (player_skill_id, level, action_type, action_remain_time) VALUES (101, 1, 'Idle', 0), (102, 1, 'Idle', 0), (103, 0, 'Idle', 0), (104, 0, 'Idle', 0), (301, 0, 'Idle', 0), (302, 0, 'Idle', 0);
INSERT INTO user_henchman (henchman_id, level, skill_level, earn_coin_remain_time, earn_intel_remain_time, earn_gem_remain_time, action_remain_time, action_type, current_health, total_health, is_owned, is_new) VALUES
(1, 1, 0, 10, 20, 600, 0, 'Idle', 100, 100, 0, 0), (2, 1, 0, 10, 20, 600, 0, 'Idle', 80, 80, 0, 0), (3, 1, 1, 10, 20, 600, 0, 'Idle', 200, 200, 0, 0),
(4, 1, 1, 10, 20, 600, 0, 'Idle', 100, 100, 0, 0), (5, 1, 1, 10, 20, 600, 0, 'Idle', 80, 80, 0, 0), (6, 1, 1, 10, 20, 600, 0, 'Idle', 200, 200, 0, 0);
INSERT INTO user_henchman_spot (user_henchman_spot_id, henchman_id, spot, show) VALUES (1, 0, 1, 1), (2, 0, 2, 1), (3, 0, 3, 1), (4, 0, 4, 0), (5, 0, 5, 0), (6, 0, 6, 0);
INSERT INTO user_agent (user_agent_id, agent_id, action_type, action_remain_time, current_health, total_health, combat_min, combat_max) VALUES (1, 1, 'Idle', 60, 100, 100, 5, 10);
INSERT INTO user_decoration (decoration_id, blueprint_count, is_owned) VALUES (1, 0, 1), (2, 0, 0), (3, 0, 0);
INSERT INTO user_decoration_spot (user_decoration_spot_id, decoration_id, decoration_type, show, earn_currency_remain_time) VALUES (1, 1, 'BossSpot', 1, 0);
INSERT INTO user_achievement (user_achievement_id, achievement_type, rating, amount) VALUES (1, 'BossTap', 0, 0), (2, 'HenchmanUpgrade', 0, 0);
INSERT INTO user_player_investment (user_player_investment_id, investment_id, share_count, buy_price, current_price, chart_price_1, chart_price_2, chart_price_3, chart_price_4, remain_refresh_time, current_pattern, remain_pattern_count, unlocked, news_id) VALUES
(1, 1, 0, 0, 10, 10, 10, 10, 10, 30, 1, 5, 0, 0), (2, 2, 0, 0, 50, 50, 50, 50, 50, 30, 1, 5, 0, 0), (3, 3, 0, 0, 100, 100, 100, 100, 100, 60, 1, 5, 0, 0), (4, 4, 0, 0, 200, 200, 200, 200, 200, 60, 1, 5, 0, 0);
INSERT INTO user_quest (quest_id, henchman_id, action_type, action_remain_time) VALUES (1, 0, 'Active', 0), (2, 0, 'None', 0);
INSERT INTO user_quest_slot (slot, quest_id, dynamic_quest_id, henchman_id, action_type, action_remain_time) VALUES (1, 1, 0, 0, 'Active', 0);
INSERT INTO user_quest_task (user_quest_task_id, slot, quest_task_id, value) VALUES (1, 1, 1, 0), (2, 1, 2, 0), (3, 1, 3, 0), (4, 1, 4, 0);
INSERT INTO user_tutorial (tutorial_name, action_type) VALUES ('IntroDialog1', 'None'), ('HenchmanMenuButton', 'None'), ('HireHenchmanButton', 'None'), ('GachaCoinButton', 'None'),
('HenchmanDetailButton', 'None'), ('SwitchHenchmanButton', 'None'), ('CloseHenchmanCollectionPanel', 'None'), ('AgentDialog', 'None'), ('NinethHenchmanDialog', 'None'),
('PlayerInvestmentMenuButton', 'None'), ('BuyPlayerInvestmentButton', 'None'), ('PlayerInvestmentBuyMaxButton', 'None'), ('CloseBuyPlayerInvestmentPanel', 'None'),
('StartQuestDialog', 'None'), ('FinishDialog', 'None');
