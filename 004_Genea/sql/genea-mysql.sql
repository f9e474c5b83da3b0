-- Genea database schema for MySQL/MariaDB (database type "mysql").
-- Columns follow the [Table]/[Column] attributes of LibGenea's model classes; enums are stored
-- by name, dates as YYYYMMDD. Load with: mariadb genea < genea-mysql.sql

CREATE TABLE IF NOT EXISTS individuals (
  id BIGINT AUTO_INCREMENT PRIMARY KEY,
  number VARCHAR(255) NULL,
  gender CHAR(1) NOT NULL DEFAULT 'u',
  description TEXT NULL,
  user_id BIGINT NOT NULL DEFAULT 0,
  group_id BIGINT NOT NULL DEFAULT 0,
  permissions INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;

-- All event classes share this table; `type` chooses the class.
CREATE TABLE IF NOT EXISTS events (
  id BIGINT AUTO_INCREMENT PRIMARY KEY,
  `type` VARCHAR(20) NOT NULL DEFAULT 'None',
  `date` CHAR(8) NULL,
  number VARCHAR(255) NULL,
  description TEXT NULL,
  person_id BIGINT NULL,
  father_id BIGINT NULL,
  mother_id BIGINT NULL,
  witness_id BIGINT NULL,
  witness_father_id BIGINT NULL,
  witness_mother_id BIGINT NULL,
  executing_person_id BIGINT NULL,
  address TEXT NULL,
  address_father TEXT NULL,
  address_mother TEXT NULL,
  new_name TEXT NULL,
  new_name_father TEXT NULL,
  new_name_mother TEXT NULL,
  new_occupation TEXT NULL,
  new_occupation_father TEXT NULL,
  new_occupation_mother TEXT NULL,
  cause TEXT NULL,
  specification VARCHAR(20) NULL,
  user_id BIGINT NOT NULL DEFAULT 0,
  group_id BIGINT NOT NULL DEFAULT 0,
  permissions INT NOT NULL DEFAULT 0,
  INDEX (person_id),
  INDEX (father_id),
  INDEX (mother_id)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS multimedia_objects (
  id BIGINT AUTO_INCREMENT PRIMARY KEY,
  data LONGBLOB NULL,
  source_type VARCHAR(255) NULL,
  source_origin VARCHAR(255) NULL,
  source_number INT NULL,
  source_index INT NULL,
  description TEXT NULL,
  user_id BIGINT NOT NULL DEFAULT 0,
  group_id BIGINT NOT NULL DEFAULT 0,
  permissions INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS multimedia_links (
  id BIGINT AUTO_INCREMENT PRIMARY KEY,
  link_to VARCHAR(20) NULL,
  individual_id BIGINT NULL,
  event_id BIGINT NULL,
  multimedia_id BIGINT NULL,
  description TEXT NULL,
  user_id BIGINT NOT NULL DEFAULT 0,
  group_id BIGINT NOT NULL DEFAULT 0,
  permissions INT NOT NULL DEFAULT 0,
  INDEX (individual_id),
  INDEX (event_id)
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS users (
  id BIGINT AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `groups` (
  id BIGINT AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- What each event means for one person taking part in it (Individual's events are those whose
-- person_id, father_id or mother_id is the person): the name, address and occupation it gives
-- him (IChangeName, IChangeAddress, IChangeOccupation), the partner of a marriage, and the
-- order number of IndividualEvent.GetOrderNumber.
CREATE OR REPLACE VIEW indi_event_values AS
SELECT person_id AS individual_id, id AS event_id, `type`, `date`, 'person' AS role,
  CASE `type` WHEN 'Birth' THEN 100 WHEN 'Baptism' THEN 200 WHEN 'Adoption' THEN 300
    WHEN 'ChangeOccupation' THEN 400 WHEN 'Relocation' THEN 800 WHEN 'Renaming' THEN 900
    WHEN 'Death' THEN 1100 WHEN 'Funeral' THEN 1200 END AS ord,
  CASE WHEN `type` IN ('Birth', 'Adoption', 'Renaming') THEN new_name END AS name,
  CASE WHEN `type` IN ('Birth', 'Adoption', 'Relocation', 'Death') THEN address END AS address,
  CASE WHEN `type` IN ('ChangeOccupation', 'Death') THEN new_occupation END AS occupation,
  CASE WHEN `type` = 'Birth' THEN address_father END AS address_birth,
  father_id, mother_id, NULL AS partner_id
FROM events WHERE person_id IS NOT NULL
UNION ALL
SELECT father_id, id, `type`, `date`, 'husband',
  CASE `type` WHEN 'Marriage' THEN 500 ELSE 1000 END,
  new_name_father,
  CASE `type` WHEN 'Marriage' THEN address ELSE address_father END,
  new_occupation_father, NULL, NULL, NULL, mother_id
FROM events WHERE `type` IN ('Marriage', 'Divorce') AND father_id IS NOT NULL
UNION ALL
SELECT mother_id, id, `type`, `date`, 'wife',
  CASE `type` WHEN 'Marriage' THEN 500 ELSE 1000 END,
  new_name_mother,
  CASE `type` WHEN 'Marriage' THEN address ELSE address_mother END,
  new_occupation_mother, NULL, NULL, NULL, father_id
FROM events WHERE `type` IN ('Marriage', 'Divorce') AND mother_id IS NOT NULL;

-- The read-only search table of Individual ([Table("individuals", "indi_search")]): the
-- individuals columns plus Individual's read-only columns, computed as its properties do.
-- Events are ordered by date, then by order number (an unknown date sorts first); the last
-- non-empty name part, address and occupation win. The ContainsInList columns are padded with
-- a space on both sides, so that "c LIKE '% v %'" finds a single value.
CREATE OR REPLACE VIEW indi_search AS
SELECT i.id, i.number, i.gender, i.description, i.user_id, i.group_id, i.permissions,
  NULLIF(CONCAT_WS('|',
    IFNULL(SUBSTRING_INDEX(GROUP_CONCAT(NULLIF(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(v.name, '||||||'), '|', 1), '|', -1), '') ORDER BY v.`date`, v.ord SEPARATOR '\n'), '\n', -1), ''),
    IFNULL(SUBSTRING_INDEX(GROUP_CONCAT(NULLIF(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(v.name, '||||||'), '|', 2), '|', -1), '') ORDER BY v.`date`, v.ord SEPARATOR '\n'), '\n', -1), ''),
    IFNULL(SUBSTRING_INDEX(GROUP_CONCAT(NULLIF(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(v.name, '||||||'), '|', 3), '|', -1), '') ORDER BY v.`date`, v.ord SEPARATOR '\n'), '\n', -1), ''),
    IFNULL(SUBSTRING_INDEX(GROUP_CONCAT(NULLIF(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(v.name, '||||||'), '|', 4), '|', -1), '') ORDER BY v.`date`, v.ord SEPARATOR '\n'), '\n', -1), ''),
    IFNULL(SUBSTRING_INDEX(GROUP_CONCAT(NULLIF(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(v.name, '||||||'), '|', 5), '|', -1), '') ORDER BY v.`date`, v.ord SEPARATOR '\n'), '\n', -1), ''),
    IFNULL(SUBSTRING_INDEX(GROUP_CONCAT(NULLIF(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(v.name, '||||||'), '|', 6), '|', -1), '') ORDER BY v.`date`, v.ord SEPARATOR '\n'), '\n', -1), ''),
    IFNULL(SUBSTRING_INDEX(GROUP_CONCAT(NULLIF(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(v.name, '||||||'), '|', 7), '|', -1), '') ORDER BY v.`date`, v.ord SEPARATOR '\n'), '\n', -1), '')
  ), '||||||') AS name,
  CAST(SUBSTRING_INDEX(GROUP_CONCAT(CASE WHEN v.`type` = 'Marriage' THEN v.partner_id END ORDER BY v.`date`, v.event_id), ',', -1) AS SIGNED) AS partners,
  CONCAT(' ', SUBSTRING_INDEX(GROUP_CONCAT(NULLIF(v.address, '') ORDER BY v.`date`, v.ord SEPARATOR '\n'), '\n', -1), ' ') AS address,
  CONCAT(' ', IFNULL(
    SUBSTRING_INDEX(GROUP_CONCAT(CASE WHEN v.`type` = 'Birth' THEN NULLIF(v.address_birth, '') END ORDER BY v.`date` SEPARATOR '\n'), '\n', 1),
    SUBSTRING_INDEX(GROUP_CONCAT(CASE WHEN v.`type` = 'Birth' THEN NULLIF(v.address, '') END ORDER BY v.`date` SEPARATOR '\n'), '\n', 1)), ' ') AS address_birth,
  CONCAT(' ', MIN(CASE WHEN v.`type` = 'Birth' THEN v.`date` END), ' ') AS date_birth,
  CONCAT(' ', MIN(CASE WHEN v.`type` = 'Baptism' THEN v.`date` END), ' ') AS date_baptism,
  CONCAT(' ', MIN(CASE WHEN v.`type` = 'Death' THEN v.`date` END), ' ') AS date_death,
  CONCAT(' ', MIN(CASE WHEN v.`type` = 'Funeral' THEN v.`date` END), ' ') AS date_funeral,
  CONCAT(' ', GROUP_CONCAT(DISTINCT CASE WHEN v.`type` = 'Birth' THEN v.father_id END SEPARATOR ' '), ' ') AS fathers,
  CONCAT(' ', GROUP_CONCAT(DISTINCT CASE WHEN v.`type` = 'Birth' THEN v.mother_id END SEPARATOR ' '), ' ') AS mothers,
  CONCAT(' ', SUBSTRING_INDEX(GROUP_CONCAT(NULLIF(v.occupation, '') ORDER BY v.`date`, v.ord SEPARATOR '\n'), '\n', -1), ' ') AS occupation
FROM individuals i
LEFT JOIN indi_event_values v ON v.individual_id = i.id
GROUP BY i.id, i.number, i.gender, i.description, i.user_id, i.group_id, i.permissions;
